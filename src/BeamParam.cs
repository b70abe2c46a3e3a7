/*
 * Holds the beam colour; unassigned, it is Color's default, with all four channels zero.
 */
using UnityEngine;

public class BeamParam : MonoBehaviour
{
    public Color BeamColor;
}
