/*
 * Empty MonoBehaviour; adding it to an object has no effect.
 */
using UnityEngine;

public class ReplaceSelection : MonoBehaviour {
} 
