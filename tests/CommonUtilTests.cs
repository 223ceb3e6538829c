/*
 * Checks CommonUtil's helpers and MovingAverage on small inputs whose results can be worked out by
 * hand.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using 귤;

public class CommonUtilTests
{
    [Fact]
    public void GetCloseNodeIndexTakesNearestWithinHeightLimit()
    {
        List<Vector3> nodes = new List<Vector3> { new Vector3(0f, 2f, 0f), new Vector3(3f, 0f, 0f), new Vector3(-5f, 0.5f, 0f) };
        // Node 0 is nearest but sits 2 above the query, over the limit of 1. Node 1 at distance 3
        // beats node 2 at about 5, so 1 is expected. From height 100 no node qualifies.
        Assert.Equal(1, CommonUtil.GetCloseNodeIndex(nodes, Vector3.zero, 1f));
        Assert.Equal(-1, CommonUtil.GetCloseNodeIndex(nodes, new Vector3(0f, 100f, 0f), 1f));
    }

    [Fact]
    public void FormatTimeAndPositiveMod()
    {
        Assert.Equal("02:05:50", CommonUtil.FormatTime(125.5f));
        Assert.Equal(4, CommonUtil.PositiveMod(-1, 5));
        Assert.Equal(3, CommonUtil.PositiveMod(-7, 5));
    }

    [Fact]
    public void StructRoundTripsThroughBytes()
    {
        object copy = new 궻();
        CommonUtil.BytesToStruct(CommonUtil.StructToBytes(new 궻 { vehicle = "moto4", 궼 = 7 }), ref copy);
        Assert.Equal("moto4", ((궻)copy).vehicle);
        Assert.Equal(7, ((궻)copy).궼);
    }

    [Fact]
    public void MovingAverageOverFullAndWrappedWindow()
    {
        MovingAverage average = new MovingAverage(3);
        average.Add(3f);
        average.Add(6f);
        average.Add(9f);
        Assert.Equal(6f, average.GetAverage());
        average.Add(12f);
        // Adding 12 to a full window of three drops the 3, so the mean becomes (6 + 9 + 12) / 3 =
        // 9.
        Assert.Equal(9f, average.GetAverage());
    }
}
