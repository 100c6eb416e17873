/// <summary>
/// Decides how a round ends from "matched" and "timerup" events. It broadcasts "roundstart" after a
/// countdown, then reports the outcome once through "roundover" and "roundend" and goes inactive.
/// </summary>
public class RoundTrackingPrefab : UnityEngine.MonoBehaviour
{
    private bool m_RoundSuccess;
    private bool m_RoundStarted;
    private bool m_RoundOver;
    private bool m_RoundActive = true;
    public float m_RoundStartTime = 3f;
    private void Start()
    {
        Messenger<UnityEngine.GameObject>.AddListener("matched", new Callback<UnityEngine.GameObject>(this.OnMatched));
        Messenger.AddListener("timerup", new Callback(this.OnRoundEndEvent));
    }
    private void OnDisable()
    {
        Messenger<UnityEngine.GameObject>.RemoveListener("matched", new Callback<UnityEngine.GameObject>(this.OnMatched));
        Messenger.RemoveListener("timerup", new Callback(this.OnRoundEndEvent));
    }
    private void OnMatched(UnityEngine.GameObject matchedGob)
    {
        if (!this.m_RoundOver)
        {
            // The round succeeds when no solid, non-kinematic ball of the four tags is still
            // unable to collision-match; trigger and kinematic balls are ignored, and a scene with
            // no balls counts as success.
            bool allMatched = true;
            string[] ballTags = new string[]
            {
                "BallType1",
                "BallType2",
                "BallType3",
                "BallType4"
            };
            foreach (string tag in ballTags)
            {
                foreach (UnityEngine.GameObject ball in UnityEngine.GameObject.FindGameObjectsWithTag(tag))
                {
                    if (!ball.collider.isTrigger && !ball.rigidbody.isKinematic && !ball.GetComponent<MatchBallScript>().CanCollisionMatch())
                    {
                        allMatched = false;
                        break;
                    }
                }
                if (!allMatched)
                {
                    break;
                }
            }
            if (allMatched)
            {
                this.m_RoundOver = true;
                this.m_RoundSuccess = true;
            }
        }
    }
    private void OnRoundEndEvent()
    {
        // The first outcome wins: a timeout after success, or a late match after a timeout, is
        // ignored.
        if (!this.m_RoundOver)
        {
            this.m_RoundOver = true;
            this.m_RoundSuccess = false;
        }
    }
    private void Update()
    {
        if (!this.m_RoundActive)
        {
            return;
        }
        // The countdown starts only once loading has finished and uses scaled time, so the default
        // 3 s takes about 2.3 real seconds at 1.3 speed.
        if (!this.m_RoundStarted && !UnityEngine.Application.isLoadingLevel)
        {
            this.m_RoundStartTime -= UnityEngine.Time.deltaTime;
            if (this.m_RoundStartTime < 0f)
            {
                Messenger.Broadcast("roundstart");
                this.m_RoundStarted = true;
            }
        }
        // The outcome is broadcast on the next frame after it is decided, even if "roundstart" has
        // not been sent yet.
        if (this.m_RoundOver)
        {
            Messenger.Broadcast("roundover");
            Messenger<bool>.Broadcast("roundend", this.m_RoundSuccess);
            this.m_RoundActive = false;
        }
    }
}
