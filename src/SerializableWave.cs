/// <summary>
/// A wave of the balloon mode as its XML holds it.
/// </summary>
public class SerializableWave {
}
