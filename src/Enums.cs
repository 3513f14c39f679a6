/*
 * Plain enumerations naming AI states, screen alignments, navigation modes, target movement kinds
 * and screen touch regions, each starting at zero.
 */
using UnityEngine;

public enum AIState
{
	Idle,
	Patrol,
	Attacking,
	TurnPosition,
}

public enum Alignment
{
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot,
	MiddleTop,
	MiddleBot
}

public enum NavMode
{
	Third,
	Cockpit,
	None
}

public enum TargetBehavior
{
	Static,
	Moving,
	Flying
}

public enum TouchPosition
{
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}
