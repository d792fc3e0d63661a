/*
 * Forwards an animator state exit to its EodObstacle, which then turns itself off; with no owner
 * assigned it does nothing.
 */
using UnityEngine;


public class EodObstacleStateMachine : StateMachineBehaviour
{
    private EodObstacle owner;

    public EodObstacle Owner
    {
        set
        {
            owner = value;
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (owner != null)
        {
            owner.Deactivate();
        }
    }
}
