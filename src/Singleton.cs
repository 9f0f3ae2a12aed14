/// <summary>
/// One instance of T for the whole game, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T s_Instance;
	
	public static T Instance() {
		if( s_Instance == null )
			s_Instance = new T();
		return s_Instance;
	}
}
