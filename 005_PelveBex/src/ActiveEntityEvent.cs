/*
 * Counts frame time from Init and, once a monster is set and the start delay has passed, marks
 * itself activated once and puts that monster into its Spawn state. In the transcendence
 * multiplayer mode only the party master spawns the monster, and it also sends the entity key and
 * position over the network.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;

public class ActiveEntityEvent
{
    public EodEntity _AcitveMonster;
    public float _ActiveStartTime;

    private bool _Actived;
    public bool Actived
    {
        get { return _Actived; }
    }

    private float _Tick;

    public void Init()
    {
        _Actived = false;
        _Tick = 0.0f;
    }

    public void Update(EodTrigger pTrigger)
    {
        if (_Actived == true)
        {
            return;
        }

        // Time keeps adding up while no monster is set, so a monster assigned after the delay has
        // passed activates on the next Update.
        _Tick += Time.deltaTime;

        if (_AcitveMonster != null && _Tick >= _ActiveStartTime)
        {
            // Set before the mode check, so a client that is not party master also stops ticking
            // and never spawns the monster itself.
            _Actived = true;

            if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                if(EodPartyClientManager.Get.PartyMaster == true)
                {
                    _AcitveMonster.ActivateEntityState(EodEntity.eState.Spawn);
                    EodPartyClientManager.Get.SendNetActivateEntity(_AcitveMonster._EntityKey, _AcitveMonster.Position);
                }
            }
            else
            {
                _AcitveMonster.ActivateEntityState(EodEntity.eState.Spawn);
            }
        }
    }
}
