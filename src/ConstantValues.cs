/// <summary>
/// Layers shared by the trigger scripts.
/// </summary>
public class ConstantValues {
	public const int LAYER_PLAYER = 8;
}
