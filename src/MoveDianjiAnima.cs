/*
 * An empty behaviour class with no fields or methods.
 */
using UnityEngine;

public class MoveDianjiAnima : MonoBehaviour
{
}
