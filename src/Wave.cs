/// <summary>
/// A wave of the balloon mode.
/// </summary>
public class Wave {
}
