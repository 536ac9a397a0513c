/*
 * Drives one pooled bacterium from spawn to removal. Spawn resets hit points, face and collider,
 * takes the object out of the scene's pool and starts two timers: one switches to the final face
 * at three quarters of the countdown, the other ends the countdown. The two types react in
 * opposite ways. A Green killed by clicks scores and dies, and a Green that times out explodes. A
 * Red killed by clicks explodes, and a Red that times out dies quietly. Bomb and Die both cancel
 * the timers, and after a delay DestroySelf deactivates the object and puts it back in the pool.
 */
using UniRx;
using UnityEngine;

[System.Serializable]
public class BacteriaBean
{
    public BacteriaType type;
    public int hp;
    public int score;
    public float timeCountdown;
    public float timeReduction;
}

public class BacteriaController : MonoBehaviour
{
    public BacteriaBean bacteriaBean;

    [SerializeField]
    private BacteriaView view;
    private CompositeDisposable timerDisposable;
    private CompositeDisposable gameOjectDisposable;
    private int hp;

    [SerializeField]
    private CapsuleCollider capCollider;

    [SerializeField]
    private AudioClip clickAudio;

    [SerializeField]
    private AudioClip dieAudio;

    [SerializeField]
    private AudioClip bombAudio;

    /// <summary>
    /// Collider radius scaled by the x scale only, for example scale 2 and radius 0.5 give 1; the
    /// scene uses it as the sphere-cast radius when choosing a spawn point.
    /// </summary>
    public float Radius => transform.localScale.x * capCollider.radius;

    public void Spawn(CompositeDisposable timerDisposeable)
    {
        this.capCollider.enabled = true;
        this.view.ChangeActiveModel(true);
        this.view.NormalFace();
        this.hp = this.bacteriaBean.hp;
        this.timerDisposable = timerDisposeable;
        // A fresh composite per spawn lets Die or Bomb cancel only this bacterium's timers, while
        // the scene's shared timerDisposable can still clear every live timer at game over.
        this.gameOjectDisposable = new CompositeDisposable();
        MonoInstance<MiniGameBacteriaSceneController>.Instance.bacteriaPool.Remove(this);
        gameObject.SetActive(true);
        Observable.Timer(System.TimeSpan.FromSeconds(bacteriaBean.timeCountdown))
            .Subscribe(_ => {
                TimeUp();
            })
            .AddTo(this.timerDisposable)
            .AddTo(this.gameOjectDisposable);
        // With a countdown of 4 seconds the face changes at 3 seconds, one second before TimeUp.
        Observable.Timer(System.TimeSpan.FromSeconds(bacteriaBean.timeCountdown * 3 / 4))
            .Subscribe(_ => {
                MakeFunnyFace();
            })
            .AddTo(this.timerDisposable)
            .AddTo(this.gameOjectDisposable);
    }
    public void ClickedBacteria()
    {
        Main.JallalixSoundManager.PlaySound(clickAudio);
        this.hp -= 1;
        this.view.PlayClickParticle();
        // Further clicks after zero push hp below zero and match nothing here; Die and Bomb also
        // disable the collider.
        if (this.hp == 0)
        {
            switch (this.bacteriaBean.type)
            {
                case BacteriaType.Green:
                    MonoInstance<MiniGameBacteriaSceneController>.Instance.Score += bacteriaBean.score;
                    Die();
                    break;
                case BacteriaType.Red:
                    Bomb();
                    break;
            }
        }
    }
    private void TimeUp()
    {
        switch (this.bacteriaBean.type)
        {
            case BacteriaType.Green:
                Bomb();
                break;
            case BacteriaType.Red:
                Die();
                break;
        }
    }
    private void Bomb()
    {
        Main.JallalixSoundManager.PlaySound(bombAudio);
        this.capCollider.enabled = false;
        this.view.OffAllModel();
        this.view.PlayBoomParticle();
        // Cancels this bacterium's pending face change and TimeUp so neither fires after the
        // explosion.
        this.gameOjectDisposable.Dispose();
        // The explosion's penalty is taken from the shared game clock.
        MonoInstance<MiniGameBacteriaSceneController>.Instance.timeController.RemainingTime -= bacteriaBean.timeReduction;
        Observable.Timer(System.TimeSpan.FromSeconds(1))
            .Subscribe(_ => {
                DestroySelf();
            })
            .AddTo(this);
    }
    private void Die()
    {
        Main.JallalixSoundManager.PlaySound(dieAudio);
        this.capCollider.enabled = false;
        this.gameOjectDisposable.Dispose();
        this.view.ChangeActiveModel(false);
        Observable.Timer(System.TimeSpan.FromSeconds(2))
            .Subscribe(_ => {
                DestroySelf();
            })
            .AddTo(this);
    }
    /// <summary>
    /// Puts the object back in the pool, where the scene's Spawn can pick it again.
    /// </summary>
    private void DestroySelf()
    {
        this.gameObject.SetActive(false);
        MonoInstance<MiniGameBacteriaSceneController>.Instance.bacteriaPool.Add(this);
    }
    private void MakeFunnyFace()
    {
        view.FinalFace();
    }
}
