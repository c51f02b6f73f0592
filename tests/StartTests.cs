/*
 * Checks the start screen, the letter and math cards, calculations and the question screen from
 * start to finish. Each test calls Play.Start first, then drives the game with text commands
 * through Play.Run, such as show, hide, click, touch, wait and tree, and asserts on the text those
 * commands return. Play.Row lays several cards side by side in one call, and Game.find reaches
 * objects whose components the tests read directly. Each language click moves through Turkish,
 * English and German in that order, so a count of clicks picks the language. Carriage returns are
 * stripped from multi-line output so the expected text can use plain newlines.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// What the start, the cards and the calculations do, played through the start's commands.
/// </summary>
public class StartTests
{
    [Fact]
    public void StartLoadsTheLoadingSceneThenTheMainScene()
    {
        // The loading scene must come before the main scene; only the start of the output is
        // checked, so later lines do not matter.
        Assert.StartsWith("scene loadingScene\nscene mainScene\n", Play.Start().Replace("\r", ""));
        Assert.NotNull(Game.find("MainControl"));
    }

    [Fact]
    public void GuideShowsUntilACardIsSeenAndNotOnTheNextStart()
    {
        Play.Start();
        // At 1.2 seconds the Turkish guide exists but is inactive. About 0.2 seconds later it is
        // active with its text, and the two-space indent marks a child line in tree output.
        Assert.Contains("trGuide (inactive)", Play.Run("wait 1.2", "tree guideScreen"));
        Assert.Contains("  trGuide text=", Play.Run("wait 0.2", "tree guideScreen"));
        Play.Run("click language");
        // Clicking language while the guide is on screen swaps the Turkish guide for the English
        // one.
        Assert.Contains("  engGuide text=", Play.Run("wait 0.1", "tree guideScreen"));
        // Showing any card removes the guide screen entirely.
        Assert.Contains("no object: guideScreen", Play.Run("show A_1 0 0", "wait 0.1", "tree guideScreen"));

        // When the game starts again with sameFolder: true, the guide does not come back, because
        // a card was already seen in the earlier start.
        Play.Start(sameFolder: true);
        Assert.Contains("no object: guideScreen", Play.Run("tree guideScreen"));
    }

    [Fact]
    public void LanguageButtonTurnsTheLanguageFlagAndPictures()
    {
        Play.Start();
        // In Turkish the A card shows pic_5; after one language click it shows pic_1, so the
        // picture follows the language.
        Assert.Contains("sprite=Textures/wordImages/pic_5", Play.Run("show A_1 0 0", "wait 1.2", "tree A_1"));
        string english = Play.Run("click language", "wait 1.2", "tree languageButton", "tree A_1");
        Assert.Contains("play Sounds/guiSounds/guiSound_2", english);
        // The flag shows the language now in use: English after one click, then German, then
        // Turkish again, a cycle of three.
        Assert.Contains("sprite=Textures/flags/engFlag", english);
        Assert.Contains("sprite=Textures/wordImages/pic_1", english);
        Assert.Contains("sprite=Textures/flags/deFlag", Play.Run("click language", "tree languageButton"));
        Assert.Contains("sprite=Textures/flags/trFlag", Play.Run("click language", "tree languageButton"));
    }

    [Fact]
    public void LetterCardShowsAWordPictureAloneAndFindsItsNeighbours()
    {
        Play.Start();
        // A and B side by side become each other's right and left neighbours. Q, placed at row 2,
        // is not taken as A's up neighbour.
        Play.Row(0, 0, "A_1", "B_1");
        Play.Run("show Q_1 0 2", "wait 1.2");
        Assert.Equal("B_1", Game.find("A_1").GetComponent<AdjacentLetterControl>().getRightLetterName);
        Assert.Equal("A_1", Game.find("B_1").GetComponent<AdjacentLetterControl>().getLeftLetterName);
        Assert.Null(Game.find("A_1").GetComponent<AdjacentLetterControl>().getUpLetterName);
        // While A has a neighbour, its letter picture is inactive. Q has no word for its letter,
        // so it shows the undefined-letter picture.
        Assert.Contains("letterTexture(Clone) (inactive)", Play.Run("tree A_1"));
        Assert.Contains("sprite=Textures/wordImages/pic_undefinedLetter", Play.Run("tree Q_1"));

        // Removing B clears A's right neighbour and brings A's letter picture back, since A now
        // stands alone.
        Play.Run("hide B_1", "wait 1.2");
        Assert.Null(Game.find("A_1").GetComponent<AdjacentLetterControl>().getRightLetterName);
        Assert.DoesNotContain("letterTexture(Clone) (inactive)", Play.Run("tree A_1"));
    }

    [Fact]
    public void TouchedLetterCardReadsItsLetterThenItsPicturesWord()
    {
        Play.Start();
        Play.Run("show E_1 0 0", "wait 1.2");
        // The picture chosen for E can vary, so the expected word comes from its textureID: "1"
        // means ELMA and any other value means EV.
        string word = Game.find("E_1").GetComponent<letterTextureControl>().textureID == "1" ? "ELMA" : "EV";
        // The letter is played and captioned first, then the picture's word, and then an empty
        // caption clears the text.
        Assert.Contains("play Sounds/letterSounds/tr/e\ncaption: E\nplay Sounds/wordSounds/tr/" + word + "\ncaption: " + word + "\ncaption: \n",
            Play.Run("touch E_1", "wait 0.1").Replace("\r", ""));
    }

    [Fact]
    public void RightWrongAndInvalidCalculations()
    {
        Play.Start();
        // 3 + 4 = 7 is right, so the read icon appears on the first card, stars and confetti
        // appear, and the operator material is used.
        Play.Row(0, 0, "3_1", "Plus_1", "4_1", "Equal_1", "7_1");
        string right = Play.Run("tree 3_1", "tree Plus_1", "tree Equal_1");
        Assert.Contains("readCalculationIcon #readCalculationTag sprite=Textures/icons/icon_1", right);
        Assert.Contains("  stars", right);
        Assert.Contains("  confetti", right);
        Assert.Contains("material=operator", right);

        Play.Row(0, 2, "8_1", "Minus_1", "2_1", "Equal_2", "5_1");
        // 8 - 2 = 5 is wrong, so the alarm on the equals card shows the true result, 8-2 = 6.
        Assert.Contains("wrongCalcText text=\"8-2 = 6\"", Play.Run("tree Equal_2"));

        Play.Row(0, 4, "9_1", "Multiple_1", "Plus_2", "1_1");
        // 9, Multiple, Plus, 1 puts two operators side by side with no equals card, so 9_1 gets
        // the invalidRow material.
        Assert.Contains("material=invalidRow", Play.Run("tree 9_1"));
    }

    [Theory]
    [InlineData("5_1 Divide_1 0_1 Equal_1 1_1", 0, "5/0 'ın sonucu sonsuzdur")]
    [InlineData("0_1 Divide_1 0_2 Equal_1 1_1", 1, "0/0 is undefined")]
    [InlineData("5_1 Divide_1 0_1 Equal_1 1_1", 2, "5/0 ist unendlich")]
    public void WrongCalculationsAlarmTellsInfinityAndUndefinedInTheLanguage(string row, int clicks, string alarm)
    {
        Play.Start();
        // Zero clicks keep Turkish, one gives English and two give German.
        for (int i = 0; i < clicks; i++)
        {
            Play.Run("click language");
        }
        Play.Row(0, 0, row.Split(' '));
        // Dividing by zero is reported as infinite and 0/0 as undefined, each in the current
        // language, in place of a result.
        Assert.Contains("wrongCalcText text=\"" + alarm + "\"", Play.Run("tree Equal_1"));
    }

    [Fact]
    public void AlarmAndEffectsGoTwoSecondsAfterTheRowIsBroken()
    {
        Play.Start();
        Play.Row(0, 0, "3_1", "Plus_1", "4_1", "Equal_1", "7_1");
        Play.Row(0, 2, "2_1", "Plus_2", "2_2", "Equal_2", "5_1");
        // Both rows lose their result cards. After 1.5 seconds the confetti and the alarm light
        // are still there.
        Play.Run("hide 7_1", "hide 5_1", "wait 1.5");
        string soon = Play.Run("tree Equal_1", "tree Equal_2");
        Assert.Contains("confetti", soon);
        Assert.Contains("alarmLight", soon);
        // After two more seconds, 3.5 in all, the effects on both rows and the first row's stars
        // are gone.
        string later = Play.Run("wait 2", "tree Equal_1", "tree Equal_2", "tree 3_1");
        Assert.DoesNotContain("confetti", later);
        Assert.DoesNotContain("stars", later);
        Assert.DoesNotContain("alarmLight", later);
    }

    [Theory]
    [InlineData("Equal_1", "Equal_1/questionMarkCubeObject/7_x")]
    [InlineData("4_1", "4_1/questionMarkCubeObject/7_x")]
    public void QuestionRowHidesItsResultUntilTouched(string last, string cube)
    {
        Play.Start();
        // With an equals card the hidden-result cube sits under Equal_1. Without one it sits under
        // 4_1, and an equal_x cube is added as well.
        string[] row = last == "Equal_1" ? new[] { "3_1", "Plus_1", "4_1", "Equal_1" } : new[] { "3_1", "Plus_1", "4_1" };
        Play.Row(0, 0, row);
        string cubes = Play.Run("tree " + last);
        // The missing result, 7, is shown as a question mark.
        Assert.Contains("7_x #markerSlotTag text=\"?\"", cubes);
        Assert.Equal(last == "4_1", cubes.Contains("equal_x"));

        // The first touch plays the intro sound and reveals 7; the next touch reads it aloud as
        // yedi.
        Assert.Contains("play Sounds/animationSounds/introSound", Play.Run("touch " + cube));
        Assert.Contains("7_x #mathSymbol text=\"7\"", Play.Run("tree " + cube));
        Assert.Contains("caption: yedi", Play.Run("touch " + cube));
    }

    [Theory]
    [InlineData(0, "üç artı dört eşittir yedi")]
    [InlineData(1, "three plus four equals seven")]
    [InlineData(2, "drei plus vier ist_gleich sieben")]
    public void ReadIconReadsTheCalculationInTheLanguage(int clicks, string words)
    {
        Play.Start();
        Play.Row(0, 0, "3_1", "Plus_1", "4_1", "Equal_1", "7_1");
        for (int i = 0; i < clicks; i++)
        {
            Play.Run("click language");
        }
        // The captions from touching the read icon, joined by spaces, must match the whole
        // sentence word for word.
        Assert.Equal(words, Play.Captions(Play.Run("touch 3_1/readCalculationIcon", "wait 0.2")));
    }

    [Fact]
    public void ReadIconReadsTheRowAsItIsNowAfterItsCardsChange()
    {
        Play.Start();
        Play.Row(0, 0, "3_1", "Plus_1", "5_1", "Equal_1", "8_1");
        // 5 and 8 are replaced by 4 and 7, so the icon must read 3 + 4 = 7 and not the row it was
        // made for.
        Play.Run("hide 5_1", "hide 8_1");
        Play.Row(2, 0, "4_1");
        Play.Row(4, 0, "7_1");
        Assert.Equal("üç artı dört eşittir yedi", Play.Captions(Play.Run("touch 3_1/readCalculationIcon", "wait 0.2")));
    }

    [Fact]
    public void TouchedMathCardReadsItsNumberOrSymbol()
    {
        Play.Start();
        Play.Run("show 7_1 0 0", "show Plus_1 2 0", "show Question_1 4 0", "wait 0.1");
        // Numbers and symbols each play their own clip with a caption, and the question-mark card
        // has a clip too.
        Assert.Contains("play Sounds/mathSounds/SymbolsAndNumbers/tr/yedi\ncaption: yedi", Play.Run("touch 7_1").Replace("\r", ""));
        Assert.Contains("play Sounds/mathSounds/SymbolsAndNumbers/tr/plus_symbol\ncaption: toplama işareti", Play.Run("touch Plus_1").Replace("\r", ""));
        Assert.Contains("play Sounds/mathSounds/SymbolsAndNumbers/tr/question_symbol", Play.Run("touch Question_1"));
    }

    [Fact]
    public void QuestionScreenShowsAWordsPictureAndReadsIt()
    {
        Play.Start();
        // The picture on the question screen is pic_ plus wordId, and it belongs to the word that
        // is read when the picture is clicked.
        string open = Play.Run("click ask", "tree questionScreen");
        Assert.Contains("play Sounds/guiSounds/guiSound_3", open);
        questionLetterBoxesControl question = Game.find("questionScreen").GetComponent<questionLetterBoxesControl>();
        Assert.Contains("questionScreen sprite=Textures/wordImages/pic_" + question.wordId + "\n", open.Replace("\r", ""));
        string read = Play.Run("click questionImage", "wait 0.1");
        Assert.Contains("play Sounds/animationSounds/sound_" + question.wordId, read);
        Assert.Contains("play Sounds/wordSounds/tr/" + question.questionWord, read);
        Assert.Contains("play Sounds/guiSounds/guiSound_4", Play.Run("click closeQuestion"));
        Assert.Contains("questionScreen (inactive)", Play.Run("tree questionScreen"));

        Play.Run("click ask");
        // A language click while the question screen is open closes it, and the intro can still be
        // touched afterwards.
        Assert.Contains("questionScreen (inactive)", Play.Run("click language", "tree questionScreen"));
        Assert.Contains("play Sounds/animationSounds/introSound", Play.Run("touch intro"));
    }

    [Fact]
    public void TouchedIntroPlaysTheIntroSound()
    {
        Play.Start();
        Assert.Contains("play Sounds/animationSounds/introSound", Play.Run("touch intro"));
    }

    [Fact]
    public void LetterWithNoClipInTheLanguageFallsBackToNoLetter()
    {
        Play.Start();
        Play.Run("click language", "show İ_1 0 0", "wait 1.2");
        // English has no İ, so the noLetter clip plays and the undefined-letter picture is shown.
        Assert.Contains("play Sounds/letterSounds/eng/noLetter", Play.Run("touch İ_1"));
        Assert.Contains("sprite=Textures/wordImages/pic_undefinedLetter", Play.Run("tree İ_1"));
    }

    [Fact]
    public void DecimalsAreReadDigitByDigitAfterThePoint()
    {
        Play.Start();
        Play.Run("click language");
        // 1.05 + 1 = 2.05 is read with each digit after the point spoken on its own, so 05 becomes
        // "oh five".
        Play.Row(0, 0, "1_1", "Point_1", "0_1", "5_1", "Plus_1", "1_2", "Equal_1");
        Assert.Equal("one point oh five plus one equals two point oh five", Play.Captions(Play.Run("touch 1_1/readCalculationIcon", "wait 0.3")));
    }
}
