/// <summary>
/// A component whose start, update and leaderboard handlers all have empty bodies.
/// </summary>
public class iOSGameCenterScript : UnityEngine.MonoBehaviour
{
    private void Start()
    {
    }
    private void OnLeaderBoardUpdate(string id)
    {
    }
    private void OnTablesShow()
    {
    }
    private void Update()
    {
    }
}
