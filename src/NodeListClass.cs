/*
 * Serializable pairing of a scene object with a speed value.
 */
using UnityEngine;
using TMPro;


[System.Serializable]
public struct NodeListClass
{
    public GameObject Node;
    public float Speed;
}
