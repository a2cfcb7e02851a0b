/*
 * Keeps the chosen car number in one static field that all scripts share.
 */
using UnityEngine;

public class scene_manager_3 : MonoBehaviour
{
    public static int selectedCarNo;
}
