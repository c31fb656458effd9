/// <summary>
/// Contract for types that take updated player data through one method.
/// </summary>
public interface IUpdateInfo 
{
    void UpdatePlayerInfo(PlayerData pd);
}
