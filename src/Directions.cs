/// <summary>
/// Facing directions, in the order of PlayerMotion.m_SpriteDir. NULL means no direction.
/// </summary>
public enum Directions {
	Top,
	Down,
	Left,
	Right,
	NULL
}
