using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void J1_TableLookups()
    {
        var level = Data_Util.GetLevelData("L1");
        Assert.Equal("L1", level.id);
        Assert.Same(level, Data_Util.GetLevelData("L1"));
        Assert.IsType<Data_CharacterCopy>(Data_Util.GetCharacter("4"));
        Assert.IsType<Data_Character>(Data_Util.GetCharacter("1"));
        var gold = Data_Util.GetReward("gold;100");
        Assert.IsType<Data_Reward_Gold>(gold);
        Assert.Equal(100, gold.num);
        Assert.IsType<Data_Reward_Dim>(Data_Util.GetReward("2;5"));
        var prize = Data_Util.GetNiudan("101");
        Assert.Equal(10, prize.num);
        Assert.True(prize.gaoji);
    }
}
