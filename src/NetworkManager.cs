/// <summary>
/// The logged-in player's id; 0 before any login.
/// </summary>
public class NetworkManager : Singleton<NetworkManager>
{
  public int playerId;
}
