/*
 * Unity component holding an inspector-assigned array of ComCharacter3D references.
 */
using UnityEngine;
public class CharacterPosScript : MonoBehaviour
{
    public ComCharacter3D[] characters;
}
