/*
 * xUnit tests that drive ReviewSystem through a freshly bootstrapped game. They check when shop
 * builds raise the review popup, and what yes and no do to review state and completion callbacks.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Zaltanix.IdleMarket;
using Zaltanix.IdleMarket.UI;
using Zaltanix.IdleMarket.Utils;

public class ReviewSystemTests
{
    private readonly ReviewSystem review;
    private readonly PopupSystem popups;
    private int finished;

    public ReviewSystemTests()
    {
        // PlayerPrefs is static, so values stored by one test would otherwise reach the next.
        PlayerPrefs.DeleteAll();
        var game = new GameBootstrap();
        game.Awake();
        review = game.ReviewSystem;
        popups = review.UISystem.Popups;
    }

    private void Ask()
    {
        // finished counts how many times the completion callback has run.
        review.AskForReview(() => finished++);
    }

    [Fact]
    public void NewShopAsksOnlyWhenFlaggedAndNoTutorialRuns()
    {
        var market = review.MarketSystem;
        market.LevelUpGenerator("a");
        // Shop a is built before the flag is set, and b while a tutorial runs, so neither shows a
        // popup.
        review.HasToAskForReviewOnShopBuild = review.TutorialSystem.IsAnyTutorialRunning = true;
        market.LevelUpGenerator("b");
        Assert.Null(popups.TitleKey);
        review.TutorialSystem.IsAnyTutorialRunning = false;
        market.LevelUpGenerator("c");
        Assert.Equal("REVIEW_TITLE REVIEW_DESCRIPTION", popups.TitleKey + " " + popups.MessageKey);
        popups.PressButton(false);
        // A second level-up of c, after answering no, must not show the popup again.
        market.LevelUpGenerator("c");
        Assert.Null(popups.TitleKey);
    }

    [Fact]
    public void YesStoresReviewOpensStoreAndStopsAsking()
    {
        var output = new StringWriter();
        // Captures the console output because the stub OpenURL only prints the URL.
        Console.SetOut(output);
        Ask();
        popups.PressButton(true);
        Assert.True(review.HasReviewed);
        Assert.Contains("market://details?id=com.example.storeapp", output.ToString());
        Assert.Null(popups.TitleKey);
        Assert.Equal(1, finished);
        // After a yes, a new ask completes at once with no button press.
        Ask();
        Assert.Equal(2, finished);
    }

    [Fact]
    public void NoAsksAgainUpToAskCountMax()
    {
        // Each of three no answers finishes its ask. The fourth ask then completes without a
        // press.
        for (var ask = 1; ask <= 3; ask++) {
            Ask();
            popups.PressButton(false);
            Assert.Equal(ask, finished);
        }
        Assert.False(review.HasReviewed);
        Ask();
        Assert.Equal(4, finished);
    }
}
