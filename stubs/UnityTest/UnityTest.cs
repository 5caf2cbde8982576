// Stand-in for the engine's integration test tools (IntegrationTest, UnityTest.TestComponent,
// UnityTest.TestRunner): a test script reports its verdict through IntegrationTest, which writes it
// to the log; the test components hold their settings.
using System;
using UnityEngine;

public static class IntegrationTest
{
    public static void Pass() { Debug.Log("IntegrationTest Pass"); }

    public static void Fail() { Fail(null); }

    public static void Fail(string reason)
    {
        Debug.LogError(string.IsNullOrEmpty(reason) ? "IntegrationTest Fail" : "IntegrationTest Fail: " + reason);
    }

    public static void Assert(bool condition, string message)
    {
        if (!condition)
            Fail(message);
    }

    // Test settings read by the engine's test runner: descriptive here.
    [AttributeUsage(AttributeTargets.Class)]
    public class SucceedWithAssertions : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class IgnoreAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class TimeoutAttribute : Attribute
    {
        public TimeoutAttribute(float seconds) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DynamicTestAttribute : Attribute
    {
        public DynamicTestAttribute(string sceneName) { }
    }
}

namespace UnityTest
{
    public class TestComponent : MonoBehaviour
    {
        public float timeout = 5f;

        public string Name { get { return gameObject.name; } }
    }

    public class TestRunner : MonoBehaviour
    {
        // The test being run (the scene's runner sets it).
        public TestComponent currentTest;
    }
}
