/*
 * Timeline asset whose clips create a script playable that runs EndScenePlayableTrack; the
 * GameObject argument is not used.
 */
using System;
using UnityEngine.Playables;

[Serializable]
public class EndScenePlayableAsset : PlayableAsset
{
    public override Playable CreatePlayable(PlayableGraph graph, UnityEngine.GameObject go)
    {
        return ScriptPlayable<EndScenePlayableTrack>.Create(graph);
    }
}
