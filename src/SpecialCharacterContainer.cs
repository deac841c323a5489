/*
 * Tags a character object with the room id it belongs to.
 */
using UnityEngine;

public class SpecialCharacterContainer : MonoBehaviour
{
    public string id;
}
