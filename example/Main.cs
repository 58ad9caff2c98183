/*
 * Levels up each shop named on the command line, once per argument. It prints the shop's level and
 * any popup keys, and presses yes on any popup so the review flags show the result.
 */
#:project ../src/IdleMarket.csproj
using Zaltanix.IdleMarket;

var game = new GameBootstrap();
game.Awake();
var review = game.ReviewSystem;
var popups = review.UISystem.Popups;
review.HasToAskForReviewOnShopBuild = true;
foreach (var shop in args) {
    review.MarketSystem.LevelUpGenerator(shop);
    Console.WriteLine($"{shop}: level {review.MarketSystem.FindModel(shop).level}, popup {popups.TitleKey ?? "none"} {popups.MessageKey}");
    if (popups.TitleKey != null) {
        popups.PressButton(true);
    }
    Console.WriteLine($"HasReviewed {review.HasReviewed}, AskCount {review.AskCount}");
}
