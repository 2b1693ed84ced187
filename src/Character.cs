/*
 * Declares a parameterless jump delegate, an enum of character states, and an enum of pressed
 * movement keys.
 */
using UnityEngine;

public delegate void JumpDelegate();

public enum CharacterState
{
	Normal = 0,
	Jumping = 1,
	Falling = 2,
	Landing = 3,
	Dying = 4
}

public enum PressedKeyCode
{
	SpeedUpPressed = 0,
	SpeedDownPressed = 1,
	ForwardPressed = 2,
	BackPressed = 3,
	LeftPressed = 4,
	RightPressed = 5,
	TurnLeftPressed = 6,
	TurnRightPressed = 7
}
