// Stands in for the Unity Test Tools types (UnityTest) that the SDK files in part 005 name but do not hold.
using UnityEngine;

namespace UnityTest
{
    public class TestComponent : MonoBehaviour { }
    public class AssertionComponent : MonoBehaviour { }
    public class TestResult { }
}
