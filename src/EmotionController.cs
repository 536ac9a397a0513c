/*
 * Turns friend-point changes into a positive or negative particle effect with a matching sound.
 * SetEmotion maps the size of an amount to a level from 1 to 3. It reads emission rates for that
 * level from the shared static table and passes them, with the material at index level minus one,
 * to one of two ParticleEmotion objects. DoShowEmoticon plays the effect and moves on to the next
 * queued amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EmotionController : MonoBehaviour {
    public ParticleEmotion positivePaticle;
    public ParticleEmotion negativeParticle;

    public List<Material> positiveMaterials;
    public List<Material> negativeMaterials;

    [SerializeField]
    private AudioClip positiveAudioClip;

    [SerializeField]
    private AudioClip negativeAudioClip;

    [SerializeField]
    private static Dictionary<string, int> emotionEmmitterData;

    private Queue<int> friendPointQueue;

    /// <summary>
    /// Unity calls this on load to fill the shared table. Its keys are "Emitter" or "SubEmitter"
    /// followed by a level from 1 to 3.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void Init() {
        var value = new Dictionary<string, int>();
        value.Add("Emitter1", 2);
        value.Add("Emitter2", 3);
        value.Add("Emitter3", 5);
        value.Add("SubEmitter1", 5);
        value.Add("SubEmitter2", 10);
        value.Add("SubEmitter3", 15);
        emotionEmmitterData = value;
    }

    private void Start() {
        friendPointQueue = new Queue<int>();
    }

    /// <summary>
    /// Zero is ignored. If the queue held nothing else, the new amount is shown at once; otherwise
    /// it waits for a later ShowNextEmotion.
    /// </summary>
    public void SetFriendPoint(int friendPoint) {
        if (friendPoint == 0) {
            return;
        }

        friendPointQueue.Enqueue(friendPoint);
        if (friendPointQueue.Count > 1) {
            return;
        }

        ShowNextEmotion();
    }

    private void ShowNextEmotion() {
        if (friendPointQueue.Count > 0) {
            SetEmotion(friendPointQueue.Dequeue());
        }
    }

    /// <summary>
    /// Example: -4 gives level 2, so emission 3, sub-emission 10 and negativeMaterials[1]. Each
    /// material list needs three entries.
    /// </summary>
    private void SetEmotion(int friendPoint) {
        var emotionLevel = GetEmotionLevel(friendPoint);
        var emitevalue = GetEmotionEmmitterValue(emotionLevel);
        var subEmitValue = GetSubEmotionEmmitterValue(emotionLevel);
        int materialIndex = emotionLevel - 1;  
        var particle = friendPoint <= 0 ? SetParticleNegative(emitevalue, subEmitValue, negativeMaterials[materialIndex]) :
         SetParticlePositive(emitevalue, subEmitValue, positiveMaterials[materialIndex]);
        StartCoroutine(DoShowEmoticon(particle));
    }

    /// <summary>
    /// Thresholds apply to the absolute value: 1 to 2 gives 1, 3 to 6 gives 2, and 7 or more gives
    /// 3.
    /// </summary>
    private int GetEmotionLevel(int friendPoint) {
        var value = Mathf.Abs(friendPoint);
        if (value > 6) {
            return 3;
        }
        if (value > 2) {
            return 2;
        }
        return 1;
    }

    private int GetEmotionEmmitterValue(int level) {
        return emotionEmmitterData["Emitter" + level];
    }

    private int GetSubEmotionEmmitterValue(int level) {
        return emotionEmmitterData["SubEmitter" + level];
    }

    private string GetPathEmoticon(int friendPoint) {
        var path = friendPoint >= 0 ? "positive_" : "negative_";
        return path + "level" + GetEmotionLevel(friendPoint);
    }

    /// <summary>
    /// The next amount starts after a fixed three seconds, whether or not the particles have
    /// finished.
    /// </summary>
    private IEnumerator DoShowEmoticon(ParticleSystem particle) {
        particle.Play();
        yield return new WaitForSeconds(3);
        ShowNextEmotion();
    }

    private ParticleSystem SetParticlePositive(int emitteVal, int subEmitterVal, Material material) {
        Main.JallalixSoundManager.PlaySound(positiveAudioClip);
        positivePaticle.InitPositive(emitteVal, subEmitterVal, material);
        return positivePaticle.GetComponent<ParticleSystem>();
    }

    private ParticleSystem SetParticleNegative(int emitteVal, int subEmitterVal, Material material) {
        Main.JallalixSoundManager.PlaySound(negativeAudioClip);
        negativeParticle.InitNegative(emitteVal, subEmitterVal, material);
        return negativeParticle.GetComponent<ParticleSystem>();
    }
}
