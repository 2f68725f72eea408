/*
 * Declares a GestureHandler subclass that adds no members of its own.
 */
using UnityEngine;
using JalriTo.Utils;
using JalriTo.UI;
using JalriTo.Database;

public class GestureController : GestureHandler 
{

}
