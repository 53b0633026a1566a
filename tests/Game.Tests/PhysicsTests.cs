// The engine's trigger messages, through the subway's looping tunnel.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PhysicsTests : GameTest
{
    /// <summary>
    /// Records the name of each collider that enters, in order.
    /// </summary>
    class Seen : MonoBehaviour
    {
        public List<string> names = new List<string>();
        void OnTriggerEnter(Collider other) { names.Add(other.name); }
    }

    [Fact]
    public void TunnelPieceReachingTheEndPointGoesBehindTheLastOnceAndAStayIsNotSentAgain()
    {
        GameObject line = Make("SubwayLine");
        // The line stays inactive while its pieces are added, so SubwaySenceMove wakes with all
        // three prefab fields set. The pieces sit at z 0, -170.5 and -341.
        line.SetActive(false);
        SubwaySenceMove move = line.AddComponent<SubwaySenceMove>();
        move.MoveSpeed = 30f;
        GameObject[] pieces = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pieces[i] = Make("sui_dao0" + (i + 1) + "Prefab", line, typeof(BoxCollider), typeof(TunnelMove));
            pieces[i].GetComponent<BoxCollider>().isTrigger = true;
            pieces[i].transform.localPosition = new Vector3(0, 0, -170.5f * i);
        }
        move.TunnelPrefab01 = pieces[0]; move.TunnelPrefab02 = pieces[1]; move.TunnelPrefab03 = pieces[2];
        line.SetActive(true);
        GameObject end = Make("EndPonit", null, typeof(BoxCollider), typeof(Seen));
        end.transform.position = new Vector3(0, 0, 10.5f);
        // A trigger that sits in the end point's box from the start and stays there.
        GameObject train = Make("Train", null, typeof(BoxCollider));
        train.GetComponent<BoxCollider>().isTrigger = true;
        train.transform.position = end.transform.position;

        // Once piece 0 reaches the end point, it must jump to 170.5 behind piece 2.
        Assert.True(Engine.RunUntil(() => pieces[0].transform.localPosition.z < 0f, 30));
        Assert.Equal(pieces[2].transform.localPosition.z - 170.5f, pieces[0].transform.localPosition.z, 3);
        // Five more frames pass, yet Train, which sat in the box from the start, is recorded once,
        // and piece 0 once.
        Engine.Run(5);
        Assert.Equal(new[] { "Train", "sui_dao01Prefab" }, end.GetComponent<Seen>().names);
    }
}
