/*
 * Shows the credits through the EndSceneController instance each time the playable enters the
 * playing state.
 */
using UnityEngine.Playables;

public class EndScenePlayableTrack : PlayableBehaviour
{
    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        MonoInstance<EndSceneController>.Instance.ShowCredit();
    }
}
