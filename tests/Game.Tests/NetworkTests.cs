using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityTest;
using Xunit;

namespace Game.Tests
{
    // The game's network scripts against the local Photon peer.
    public class NetworkTests
    {
        public NetworkTests()
        {
            EngineLoop.Reset();
            PhotonNetwork.Disconnect();
        }

        // TestServer connects after 3 s, creates a room from OnConnectedToMaster and, just before its
        // timeout, passes only if OnJoinedRoom came and it is alone in the room.
        [Fact]
        public void TestServerCreatesARoomAndFindsItselfAloneInIt()
        {
            GameObject go = new GameObject("TestServer");
            go.AddComponent<TestComponent>().timeout = 8f;
            TestServer server = go.AddComponent<TestServer>();
            typeof(TestServer).GetField("serverSettings", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(server, ScriptableObject.CreateInstance<ServerSettings>());

            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                EngineLoop.RunSeconds(4f, 0.02f);
                Assert.True(PhotonNetwork.inRoom);
                Assert.True(PhotonNetwork.isMasterClient);
                EngineLoop.RunSeconds(4f, 0.02f);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("IntegrationTest Pass", log.ToString());
            Assert.DoesNotContain("IntegrationTest Fail", log.ToString());
        }
    }
}
