/// <summary>
/// A contract for objects advanced by a caller that passes the elapsed time.
/// </summary>
public interface IUpdateable
{
	void OnUpdate(float tDeltaTime);
}
