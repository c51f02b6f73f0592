/*
 * Checks words built from letter cards, driven by the same Play commands. A known word in a row or
 * a column gets a word animation with a translation balloon. A misspelled word gets a walking
 * mascot that offers close words and spells the one chosen. The tests also cover how the language
 * button rebuilds these objects, how an open question screen holds words back, and the scrolling
 * info text of a nation word. Objects are reached by slash-separated paths under the first card of
 * a word, such as K_1/mascot KEDI/mascotModel.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// What the words do: animations, the mascot of a misspelled word, the word choice screen,
/// translations and nations, played through the start's commands.
/// </summary>
public class WordTests
{
    [Fact]
    public void WordsInARowAndAColumnGetTheirAnimationsUntilBroken()
    {
        Play.Start();
        Play.Row(0, 0, "E_1", "V_1");
        // E and V read across, and K, E, D, İ read down column 3, so words form in both
        // directions.
        Play.Run("show K_1 3 2", "show E_2 3 3", "show D_1 3 4", "show İ_1 3 5", "wait 1.5");
        Assert.Contains("  4_animation EV\n", Play.Run("tree E_1").Replace("\r", ""));
        Assert.Contains("  2_animation KEDİ\n", Play.Run("tree K_1").Replace("\r", ""));

        // Hiding one letter of each word breaks both. The EV animation outlasts a 1.0 second wait
        // and is gone 0.2 seconds later.
        Play.Run("hide V_1", "hide K_1");
        Assert.Contains("4_animation EV", Play.Run("wait 1.0", "tree E_1"));
        Assert.DoesNotContain("4_animation EV", Play.Run("wait 0.2", "tree E_1"));
        Assert.DoesNotContain("2_animation KEDİ", Play.Run("tree K_1"));
    }

    [Fact]
    public void WordGrownLongerLosesItsAnimation()
    {
        Play.Start();
        Play.Row(0, 0, "E_1", "V_1");
        // L after EV makes EVL, which is not a known word, so the animation gives way to a mascot.
        Play.Run("show L_1 2 0", "wait 1.5");
        string tree = Play.Run("tree E_1");
        Assert.DoesNotContain("4_animation EV", tree);
        Assert.Contains("mascot EVL", tree);
    }

    [Fact]
    public void NoWordIsReadWhileTheQuestionScreenIsOpen()
    {
        Play.Start();
        Play.Run("click ask");
        Play.Row(0, 0, "E_1", "V_1");
        // While the question screen is open no animation is made; closing it lets the row be read.
        Assert.DoesNotContain("4_animation EV", Play.Run("tree E_1"));
        Assert.Contains("4_animation EV", Play.Run("click closeQuestion", "wait 0.1", "tree E_1"));
    }

    [Fact]
    public void TouchedWordAnimationPlaysItsSoundAndReadsItsWord()
    {
        Play.Start();
        Play.Row(0, 0, "E_1", "V_1");
        // Both the model and its moving part play the animation's sound.
        Assert.Contains("play Sounds/animationSounds/sound_4", Play.Run("touch E_1/4_animation EV/model"));
        Assert.Contains("play Sounds/animationSounds/sound_4", Play.Run("touch E_1/4_animation EV/movingPart"));
        Assert.Contains("play Sounds/wordSounds/tr/EV\ncaption: EV", Play.Run("touch E_1/4_animation EV/readWordIcon").Replace("\r", ""));
    }

    [Fact]
    public void GermanWordIsReadWithItsArticle()
    {
        Play.Start();
        Play.Run("click language", "click language");
        Play.Row(0, 0, "H_1", "U_1", "N_1", "D_1");
        string read = Play.Run("touch H_1/3_animation HUND/readWordIcon", "wait 0.1").Replace("\r", "");
        // In German the article der is read before HUND, each with its own clip and caption.
        Assert.Contains("play Sounds/wordSounds/de/der\ncaption: der\nplay Sounds/wordSounds/de/HUND\ncaption: HUND", read);
    }

    [Fact]
    public void MisspelledWordsMascotOffersTheNearestWordsAndSpellsTheChosenOne()
    {
        Play.Start();
        Play.Row(0, 0, "K_1", "E_1", "D_1", "I_1");
        GameObject mascot = Game.find("K_1/mascot KEDI");
        Vector3 before = mascot.transform.position;
        Play.Run("wait 0.5");
        Assert.NotEqual(before, mascot.transform.position);

        // Touching the mascot lists the nearest words, KEDİ first and EV second. The mascot stops
        // walking while the list is open.
        string screen = Play.Run("touch K_1/mascot KEDI/mascotModel", "wait 0.1", "tree selectWordScreen");
        Assert.Contains("word1 text=\"KEDİ\"", screen);
        Assert.Contains("word2 text=\"EV\"", screen);
        before = mascot.transform.position;
        Play.Run("wait 0.5");
        Assert.Equal(before, mascot.transform.position);

        // Choosing the first word reads it aloud, spells it with correction letters that include
        // İ, and sets the mascot's kitapAcma animator flag. Each letter can then be touched to
        // hear it.
        string chosen = Play.Run("click word 1", "wait 0.1", "tree K_1/correction KEDI");
        Assert.Contains("play Sounds/wordSounds/tr/KEDİ", chosen);
        Assert.Contains("İ_x #correctionLetterTag text=\"İ\"", chosen);
        Assert.True(Game.find("K_1/mascot KEDI/mascotModel").GetComponent<Animator>().GetBool("kitapAcma"));
        Assert.Contains("play Sounds/letterSounds/tr/d", Play.Run("touch K_1/correction KEDI/D_x"));
    }

    [Fact]
    public void ClosingTheWordChoiceScreenLetsTheMascotWalkOn()
    {
        Play.Start();
        Play.Row(0, 0, "K_1", "E_1", "D_1", "I_1");
        GameObject mascot = Game.find("K_1/mascot KEDI");
        // Closing the list without choosing hides it and sets walkingState, so the mascot moves
        // again.
        Play.Run("touch K_1/mascot KEDI/mascotModel", "click closeWords");
        Assert.Contains("selectWordScreen (inactive)", Play.Run("tree selectWordScreen"));
        Vector3 before = mascot.transform.position;
        Play.Run("wait 0.5");
        Assert.NotEqual(before, mascot.transform.position);
        Assert.True(Game.find("K_1/mascot KEDI/mascotModel").GetComponent<Animator>().GetBool("walkingState"));
    }

    [Fact]
    public void LanguageButtonRebuildsTheWordChoiceOrTheMascot()
    {
        Play.Start();
        Play.Row(0, 0, "K_1", "E_1", "D_1", "I_1");
        Play.Run("touch K_1/mascot KEDI/mascotModel");
        // A language click while the list is open fills it again in the new language, here English
        // CAT.
        Assert.Contains("word1 text=\"CAT\"", Play.Run("click language", "tree selectWordScreen"));

        Play.Run("click word 1", "wait 0.1");
        GameObject mascot = Game.find("K_1/mascot KEDI");
        GameObject correction = Game.find("K_1/correction KEDI");
        Play.Run("click language", "wait 0.1");
        // Unity's bool test on an object is false once the object is destroyed, so the old mascot
        // and correction were removed. A new mascot is built, but no correction.
        Assert.False(mascot);
        Assert.False(correction);
        string tree = Play.Run("tree K_1");
        Assert.Contains("mascot KEDI", tree);
        Assert.DoesNotContain("correction KEDI", tree);
    }

    [Fact]
    public void TranslationBalloonShowsAndReadsTheWordInAnotherLanguage()
    {
        Play.Start();
        Play.Row(0, 0, "E_1", "V_1");
        string balloon = "E_1/4_animation EV/translation/balloon";
        // In Turkish the balloon starts with English HOUSE, and clicking translate plays its
        // English clip.
        Assert.Contains("engText text=\"HOUSE\"", Play.Run("tree " + balloon));
        Assert.Contains("play Sounds/wordSounds/eng/HOUSE", Play.Run("click translate " + balloon));

        // The balloon's language button switches to German HAUS and hides English; a second click
        // brings English back.
        string changed = Play.Run("click translationLanguage E_1/4_animation EV/translation", "tree " + balloon);
        Assert.Contains("play Sounds/guiSounds/guiSound_1", changed);
        Assert.Contains("deText text=\"HAUS\"", changed);
        Assert.Contains("engText (inactive)", changed);
        Assert.Contains("engText text=\"HOUSE\"", Play.Run("click translationLanguage E_1/4_animation EV/translation", "tree " + balloon));
    }

    [Fact]
    public void NationWordScrollsItsInfoUntilTheWordGoes()
    {
        Play.Start();
        Play.Row(0, 0, "T_1", "Ü_1", "R_1", "K_1", "İ_1", "Y_1", "E_1");
        // The seven letters spell TÜRKİYE, which fills the nation info text.
        Assert.Contains("text=\"Türkiye'nin başkenti Ankara'dır.\"", Play.Run("tree nationInfoText"));
        GameObject text = Game.find("nationInfoText");
        float x = text.transform.localPosition.x;
        Play.Run("wait 0.2");
        // The text moves 15 units left on x during a 0.2 second wait, checked to two decimal
        // places.
        Assert.Equal(x - 15f, text.transform.localPosition.x, 2);

        Play.Run("hide T_1", "wait 1.2");
        // Hiding T breaks the word, and the info text is empty after 1.2 seconds.
        Assert.Contains("text=\"\"", Play.Run("tree nationInfoText"));
    }
}
