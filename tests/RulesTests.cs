/*
 * Rules the jobs rest on, through the game's own classes: stars from the rank, lives, and the level
 * saved into PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from Fresh: no stored
	/// preferences and full lives.
	/// </summary>
	public RulesTests()
	{
		TestSupport.Fresh();
	}

	/// <summary>
	/// Ranks 1, 2 and 3 give 3, 2 and 1 stars; the last case finishes at rank 2 over a stored 3 and
	/// expects the 3 to stay.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 3)]
	[InlineData(2, 0, 2)]
	[InlineData(3, 0, 1)]
	[InlineData(2, 3, 3)]
	public void StarsComeFromTheRankAndTheBetterIsKept(int rank, int storedStars, int expected)
	{
		// Only the last case seeds an earlier result for level 5, marked available, for the finish
		// to compare against.
		if (storedStars > 0)
		{
			PlayerPrefs.SetString(GameConstants.LEVEL_META_DATA + 5, GameConstants.AVAILABLE);
			PlayerPrefs.SetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + 5, storedStars);
		}
		Level level = new Level();
		level.LevelNumber = 5;
		level.PlayerRank = rank;

		level.NotifyLevelFinished(this, EventArgs.Empty);

		Assert.Equal(expected, PlayerPrefs.GetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + 5));
		Assert.Equal("true", PlayerPrefs.GetString(GameConstants.LEVEL_FINISHED_PREFEIX + 5));
	}

	[Fact]
	public void LivesAreLostDownToZeroAndThenPlayIsRefused()
	{
		LivesController lives = LivesController.Instance;
		// Six losses against five starting lives, so the last one checks that the count stops at
		// zero rather than going negative.
		for (int i = 0; i < 6; i++)
		{
			lives.LoseLife();
		}

		Assert.Equal(0, lives.LivesNumber);
		Assert.False(lives.CanPlay());
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.LIVES_NUMBER));
	}

	[Fact]
	public void OneLifeComesBackEvery300SecondsUpToFive()
	{
		LivesController lives = LivesController.Instance;
		for (int i = 0; i < 5; i++)
		{
			lives.LoseLife();
		}
		// 610 seconds at one life per 300 seconds gives back two whole lives, so 0 becomes 2.
		PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.AddSeconds(-610).ToBinary().ToString());
		lives.SetDateInLong();

		lives.LoadFromPersistance();
		Assert.Equal(2, lives.LivesNumber);

		// 3000 seconds would be worth ten lives, but the count stops at the cap of five.
		PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.AddSeconds(-3000).ToBinary().ToString());
		lives.SetDateInLong();
		lives.LoadFromPersistance();
		Assert.Equal(5, lives.LivesNumber);
	}

	[Fact]
	public void InvitedFriendsAddLivesPastTheCap()
	{
		// Fresh leaves five lives, so two invites give seven, past the cap that time refills
		// respect.
		LivesController.Instance.AddLivesFromFBInvites(2);

		Assert.Equal(7, LivesController.Instance.LivesNumber);
	}

	[Fact]
	public void TheLevelIsSavedIntoPlayerPrefsAndLoadedBack()
	{
		Level level = new Level();
		level.LevelNumber = 4;
		level.PlayerRank = 2;
		// The save point keyed by 10 and 2 carries energy 40, which is read back through the same
		// keys below.
		level.CreateSavePoint(10, 2, 4, 1).PutOrReplaceValue(GameConstants.ENERGY_KEY, 40f);

		PersistanceManager.Instance.SaveLevel(level, GameConstants.LATEST_LEVEL);
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		Level loaded = PersistanceManager.Instance.LoadLatestLevel(GameConstants.LATEST_LEVEL);

		Assert.Equal(4, loaded.LevelNumber);
		Assert.Equal(2, loaded.PlayerRank);
		Assert.Equal(40f, (float)loaded.getCorrespondingSavePointModel(10, 2).GetValueForProperty(GameConstants.ENERGY_KEY));
		// The energy is not stored; starting the loaded level again fills it.
		loaded.LevelNumber = 5;
		Assert.Equal(EnergyModel.MAX_UNITS, loaded.Energy.GetEnergyValue());
	}
}
