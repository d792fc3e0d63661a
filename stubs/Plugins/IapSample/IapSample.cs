// Stands in for the in-app purchase plug-in's sample procedure component (IapSample): IapManager only keeps a reference to it (iapcore) and calls nothing on it.
using UnityEngine;

public class IapSample : MonoBehaviour { }
