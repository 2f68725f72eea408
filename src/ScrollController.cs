/*
 * Adds nothing; all behaviour comes from ScrollHandler.
 */
using UnityEngine;
using JalriTo.UI;

public class ScrollController : ScrollHandler {

}
