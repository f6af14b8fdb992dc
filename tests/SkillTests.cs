using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class SkillTests {

	[Fact]
	public void TwoEqualTypesInARowMakeASkillAndQuickInputsAreDropped() {
		TestGame.StartStage(1);
		SkillManager skills = SkillManager.GetInstance();
		Assert.False(skills.AddTypeEx(4));
		// Within 100 ms of the last accepted input: dropped, the queue keeps one 4.
		Assert.False(skills.AddTypeEx(4));
		Assert.Equal(1, skills.GetRepeatCount());
		Thread.Sleep(110);
		Assert.True(skills.AddTypeEx(4));
		Assert.Equal(2, skills.GetRepeatCount());
	}

	[Theory]
	[InlineData("", false, 1)]
	[InlineData("1 1", true, 2)]
	[InlineData("1 2", false, 1)]
	[InlineData("2 2 3", false, 1)]
	[InlineData("3 1 2 2 2", true, 3)]
	[InlineData("6 6 6 6 6 6 6 6 6", true, 7)]
	public void TheNewestTypesDecideTheSkillAndTheRepeatCount(string types, bool skill, int repeat) {
		Host.Reset();
		SkillManager skills = new GameObject("SkillManager").AddComponent<SkillManager>();
		Host.Step();
		skills.InitSkill();
		foreach (string t in types.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			skills.AddType(int.Parse(t));
		}
		Assert.Equal(skill, skills.CheckSkillsEx());
		Assert.Equal(repeat, skills.GetRepeatCount());
	}
}
