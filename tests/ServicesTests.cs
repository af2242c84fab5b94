/*
 * Rules that rest on the sign-in and analytics stand-ins, through the game's own classes: FBManager's
 * invite answer gives one life per invited friend and none when cancelled, and GameStatsManager drops
 * events until InstallAndSetupStats and forwards them to Mixpanel after.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ServicesTests : IDisposable
{
	public ServicesTests()
	{
		TestSupport.Fresh();
		FB.Logout();
	}

	public void Dispose()
	{
		FB.Logout();
		Environment.SetEnvironmentVariable("FACEBOOK_STUB_INVITES", null);
	}

	[Theory]
	[InlineData("a,b,c", 3)]
	[InlineData("", 0)]
	public void EachInvitedFriendGivesALifeAndACancelledInviteNone(string invited, int livesGained)
	{
		Environment.SetEnvironmentVariable("FACEBOOK_STUB_INVITES", invited);
		int invites = 0, cancels = 0;
		FBManager.FacebookInviteDelegate onInvite = () => invites++;
		FBManager.FacebookCancelInviteDelegate onCancel = () => cancels++;
		FBManager.FBInviteEvent += onInvite;
		FBManager.FBCancelInviteEvent += onCancel;
		int lives = LivesController.Instance.LivesNumber;
		try
		{
			FBManager.InviteFriends();
			// The dialogs answer on later frames: the login, the profile, then the invite.
			Engine.RunFrames(3);
		}
		finally
		{
			FBManager.FBInviteEvent -= onInvite;
			FBManager.FBCancelInviteEvent -= onCancel;
		}

		Assert.Equal(lives + livesGained, LivesController.Instance.LivesNumber);
		Assert.Equal(livesGained > 0 ? 1 : 0, invites);
		Assert.Equal(livesGained > 0 ? 0 : 1, cancels);
	}

	[Fact]
	public void StatsAreDroppedBeforeInstallAndSentToMixpanelAfter()
	{
		// GameStatsManager.Instance is process-wide and may be installed by an earlier test, so a
		// manager of its own (the class allows new) shows the state before InstallAndSetupStats.
		GameStatsManager stats = new GameStatsManager();
		GameObject holder = new GameObject("Stats");

		string before = TestSupport.Capture(() =>
		{
			stats.StartLevelEvent(3);
			stats.InstallAndSetupStats(null);
			stats.DeathEvent();
		});
		string after = TestSupport.Capture(() =>
		{
			stats.InstallAndSetupStats(holder.transform);
			stats.StartLevelEvent(3);
			stats.DeathEvent();
		});

		Assert.DoesNotContain("[Mixpanel]", before);
		Assert.NotNull(holder.GetComponent<MixpanelStatsCollector>());
		Assert.Contains("[Mixpanel] " + GameConstants.START_LEVEL_KEY + " distinct_id=", after);
		Assert.Contains("{levelNumber=3}", after);
		Assert.Contains("[Mixpanel] " + GameConstants.DEATH_EVENT_KEY + " distinct_id=", after);
	}

}
