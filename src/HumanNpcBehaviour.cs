/// <summary>
/// Base for human NPC behaviours. Start takes the NpcBean from the NpcController, and Execute
/// zeroes its no-interaction day count.
/// </summary>
public abstract class HumanNpcBehaviour : NpcBehaviourBase {

  public override void Execute() {
    NpcBean.DayNoInteract = 0;
  }

  protected NpcBean NpcBean { get; private set; }

  protected virtual void Start() {
    NpcBean = GetComponent<NpcController>().NpcBean;
  }
}
