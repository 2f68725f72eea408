/*
 * Adds nothing of its own; all behaviour comes from WeiboBoard.
 */
using UnityEngine;
using JalriTo.Board;

public class WeiboBoardController : WeiboBoard {
}
