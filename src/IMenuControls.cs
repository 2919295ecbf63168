/// <summary>
/// The menu controllers' type. Nothing calls through it, so it declares no members.
/// </summary>
public interface IMenuControls {
}
