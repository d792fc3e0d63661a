/*
 * Forwards trigger contacts from objects on the Player layer to registered listeners, and carries
 * the setup data of a reusable trigger area. Setup only accepts configuration while the area is
 * Unused. Activate, Deactivate and Unuse each set the state and show or hide the GameObject. Each
 * trigger callback turns the collider's layer index into a single-bit mask and tests it against
 * the static layer mask before invoking a listener.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[DisallowMultipleComponent]
public class EodTriggerArea : MonoBehaviour
{
    /// <summary>
    /// Unused is the starting state and the only one in which Setup accepts new values; Unuse
    /// returns the area to it.
    /// </summary>
    public enum eState
    {
        Invalid,
        Unused,
        Deactivated,
        Activated,
    }

    public delegate void Event(GameObject collider);
    event Event callbackEnter;
    event Event callbackUpdate;
    event Event callbackExit;

    /// <summary>
    /// A mask with one bit set, at the index of the layer named "Player"; ContainsLayer compares
    /// collider bits against it.
    /// </summary>
    public static LayerMask layer = 1 << LayerMask.NameToLayer("Player");

    private EodEntity entity;
    private float duration;
    private float elapsedTime;

    private float tickTime;

    private int repeatCount;
    /// <summary>
    /// Stays 1 until Setup stores the caller's value.
    /// </summary>
    private int repeatCountMax = 1;
    
    private eState currentState = eState.Unused;

    /// <summary>
    /// Returns 24401 and changes nothing unless the area is Unused; otherwise it resets elapsedTime
    /// and repeatCount to zero, stores the rest, switches to the given state and returns 0. It does
    /// not show or hide the GameObject.
    /// </summary>
    public int Setup(EodEntity entity, float duration, float tickTime, int repeatCountMax, eState state)
    {
        if (currentState != eState.Unused)
            return 24401;

        this.entity = entity;
        this.duration = duration;
        this.elapsedTime = 0.0f;
        this.tickTime = tickTime;
        this.repeatCountMax = repeatCountMax;
        this.repeatCount = 0;

        currentState = state;

        return 0;
    }

    public void Activate()
    {
        currentState = eState.Activated;
        gameObject.SetActive(true);
    }
    public void Deactivate()
    {
        currentState = eState.Deactivated;
        gameObject.SetActive(false);
    }
    public void Unuse()
    {
        currentState = eState.Unused;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Listeners are added to the enter event only.
    /// </summary>
    public void AddListener(Event function)
    {
        callbackEnter += function;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private bool ContainsLayer(int layerMask)
    {
        // A nonzero AND means the collider's layer bit is one of the mask's bits.
        return ((layer & layerMask) != 0);
    }

    // It target in trigger area, calling.
    void OnTriggerEnter(Collider collider)
    {
        if (callbackEnter == null)
            return;

        // Turns the layer index into its bit so it can be compared with the mask.
        int layerMask = 1 << collider.gameObject.layer;
        if (ContainsLayer(layerMask))
            callbackEnter(collider.gameObject);
    }

    void OnTriggerStay(Collider collider)
    {
        if (callbackUpdate == null)
            return;

        int layerMask = 1 << collider.gameObject.layer;
        if (ContainsLayer(layerMask))
            callbackUpdate(collider.gameObject);
    }

    void OnTriggerExit(Collider collider)
    {
        if (callbackExit == null)
            return;

        int layerMask = 1 << collider.gameObject.layer;
        if (ContainsLayer(layerMask))
            callbackExit(collider.gameObject);
    }
}
