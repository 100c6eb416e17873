/// <summary>
/// A component whose Start and Update are empty, so it has no behaviour.
/// </summary>
public class AndroidOpenFeintScript : UnityEngine.MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
    }
}
