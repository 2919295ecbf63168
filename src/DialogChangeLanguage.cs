/*
 * Holds the dialogue lines for cutscenes and character talks in six parallel static lists, one per
 * language, and keeps a UI Text showing the line at the current index in the language saved in
 * PlayerPrefs. Start clears the lists, captures the Text and launches a loop that rewrites the
 * Text once per pass. The static talk methods load a conversation by appending the same number of
 * lines to each of the six lists, in the same order, so one index names one sentence in every
 * language. Talk methods only append, so ClearAllLists must run first if a conversation is to
 * start at index 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour only so that Start can run. All the dialogue state is static, so every instance
/// shares one set of six lists, one pair of index settings and one target Text.
/// </summary>
public class DialogChangeLanguage : MonoBehaviour {

    /// <summary>
    /// The Text found on this GameObject in Start. Its only use is to hand the reference to
    /// staticText, which is what the static loop writes into.
    /// </summary>
    private Text txt;

    /// <summary>
    /// Target that SetDialogLanguage writes into. Each instance's Start reassigns it, so with two
    /// instances in a scene, the one whose Start ran last receives the text from every running
    /// loop. It is null until some Start has run, and the loop is launched only after this is set,
    /// so the first write already has a target.
    /// </summary>
    static private Text staticText;

    //long talks changes language themselves
    public static bool noOrdinaryText = false;

    /// <summary>
    /// Index used only while noOrdinaryText is true. As a static int it starts at 0 and keeps its
    /// value across scene loads. Callers must keep it below the loaded conversation's length: after
    /// ClearAllLists and Level3_HotelPridePart6 that means 0 to 12.
    /// </summary>
    public static int noOrdinaryTextIndex;

    static private Dictionary<string, int> iw;
	// Use this for initialization
	void Start () {
        // GetComponent returns null when the GameObject has no Text component. The first write in
        // SetDialogLanguage would then throw NullReferenceException, so this component has to sit
        // beside a UI Text.
        txt = GetComponent<Text>();
        // Publishes this instance's Text to the static loop. It runs before the coroutine is
        // started below, so by the first frame on which the English list is non-empty,
        // SetDialogLanguage has a target to dereference.
        staticText = txt;
        // Static lists survive scene loads, so lines appended in an earlier scene would still be
        // present and would offset every index. Clearing here makes the first talk loaded after
        // this Start begin at index 0. It also discards any talk a caller appended before this
        // Start ran.
        ClearAllLists();

        // The coroutine runs through the shared CoroutineManager.Core rather than
        // StartCoroutine on this component, so its life follows that manager and not this object.
        CoroutineManager.Core.startCoroutine(LanguageCoroutine());
	}


    //English
    static List<string> currentConversationEnglish = new List<string>();
    //Chinese
    static List<string> currentConversationChinese = new List<string>();
    //French
    static List<string> currentConversationFrench = new List<string>();
    //German
    static List<string> currentConversationGerman = new List<string>();
    //Russian
    static List<string> currentConversationRussian = new List<string>();
    //Spanish
    static List<string> currentConversationSpanish = new List<string>();



    /// <summary>
    /// Empties all six language lists together. Talk methods only append, so this is the one way to
    /// reset the indexes: afterwards the next talk's first line sits at index 0 in every language.
    /// Once the English list is empty the loop stops writing, so the Text keeps the last line it
    /// showed rather than going blank.
    /// </summary>
    public static void ClearAllLists()
    {
        // Clearing English alone would already stop the loop, because that is the only list it
        // checks. All six are cleared so their lengths stay equal, and an index keeps naming the
        // same sentence in each language after the next talk is loaded.
        currentConversationEnglish.Clear();
        currentConversationChinese.Clear();
        currentConversationFrench.Clear();
        currentConversationGerman.Clear();
        currentConversationRussian.Clear();
        // Clearing an already empty list does nothing, so calling ClearAllLists twice in a row, or
        // before anything was loaded, is harmless.
        currentConversationSpanish.Clear();

    }

    /// <summary>
    /// A static iterator that reads only static state, so it does not depend on the instance that
    /// launched it. Each Start hands a new copy of this loop to the manager, and nothing in this
    /// class stops a copy once it is running. Two copies write the same line to the same Text, so
    /// the result is the same, only done twice.
    /// </summary>
    static IEnumerator LanguageCoroutine()
    {
        // The loop has no exit. It re-applies the current line on every pass, and that is how a
        // change to the Language preference, to CutsceneDialog.currentSentenceIndex or to
        // noOrdinaryTextIndex reaches the screen without any event or callback.
        while (true)
        {
            // In ordinary mode the index comes from CutsceneDialog.currentSentenceIndex. The else
            // branch is the long-talk mode, selected by setting noOrdinaryText, and it uses this
            // class's own noOrdinaryTextIndex instead.
            if (!noOrdinaryText)
            {
                // Only the English count is checked, and it stands guard for all six lists. That
                // holds because the talk methods in this class add equal counts to every list. A
                // count of zero means no conversation is loaded, so nothing is written and the
                // Text keeps whatever it showed before.
                if (currentConversationEnglish.Count != 0)
                {
                    // Worked example: after ClearAllLists and then Level1_HopeLightTalk1, each
                    // list holds three lines. currentSentenceIndex values 0, 1 and 2 each show a
                    // line. A value of 3 passes the non-empty check but makes the List indexer
                    // throw inside SetDialogLanguage.
                    SetDialogLanguage(CutsceneDialog.currentSentenceIndex);
                }
            }

            else if (currentConversationEnglish.Count != 0)
            {
                // Same emptiness guard as the ordinary branch, but the index comes from this
                // class. Example: with only Level3_HotelReceptionisPart4 loaded,
                // noOrdinaryTextIndex 7 shows the last of its eight lines, while 8 would be out of
                // range.
                SetDialogLanguage(noOrdinaryTextIndex);
            }

            // Yielding a plain value hands control back to the runner. Under Unity's coroutine
            // rules a value such as 0 resumes the loop on the next frame, so the check and the
            // write happen once per frame.
            yield return 0;
        }
    }

    /// <summary>
    /// Copies one list entry into staticText, choosing the list by the saved language name. The
    /// index is not checked here. An index below 0, or equal to or past the list length, makes the
    /// List indexer throw ArgumentOutOfRangeException, and a null staticText throws
    /// NullReferenceException.
    /// </summary>
    static void SetDialogLanguage(int index)
    {
        // Read again on every call, so a language change made in settings shows on the next frame.
        // When no Language key has been saved, the default value selects English.
        string currentLanguage = PlayerPrefs.GetString("Language", "English");

        // The match is exact, case-sensitive string equality. The stored preference must equal one
        // of the six labels below, character for character, or no list is chosen.
        switch (currentLanguage)
        {
            // English is also the fallback when the key is missing, since the default read above
            // returns this same label.
            case "English":
                staticText.text = currentConversationEnglish[index];
                break;
            // This is the only label that is not the same word as its list name: the Chinese list
            // is reached through the stored value Simplified Chinese, and a stored value of just
            // Chinese would fall to the default case.
            case "Simplified Chinese":
                staticText.text = currentConversationChinese[index];
                break;
            // Each case reads only its own list. This is why all six lists must hold the same
            // sentence at the same index; an entry added out of order in one language would show
            // the wrong sentence only for players using that language.
            case "French":
                staticText.text = currentConversationFrench[index];
                break;
            case "German":
                staticText.text = currentConversationGerman[index];
                break;
            case "Russian":
                staticText.text = currentConversationRussian[index];
                break;
            case "Spanish":
                staticText.text = currentConversationSpanish[index];
                break;
            // Any other stored value leaves the Text untouched and logs a message. While a
            // conversation is loaded the loop calls this method every frame, so the message
            // repeats every frame until the preference matches a label or the lists are cleared.
            default:
                print("Problem with language selection");
                break;
        }
    }

    /// <summary>
    /// Appends four lines to each language list, at indexes 0 to 3 when the lists start empty. Each
    /// of the four is a complete remark on its own rather than one step of a running exchange, so
    /// any single index from 0 to 3 gives a finished line on screen.
    /// </summary>
    public static void General_FreeHopePieceTalk()
    {
        //0
        currentConversationEnglish.Add("That was one of my kind, thank you!");
        // Index 1 when loaded on empty lists. If this talk is appended after another one without
        // clearing, every index shifts by that talk's length: after General_BoxStuckTalk's one
        // line, this entry would sit at index 2.
        currentConversationEnglish.Add("Thank you for helping, Elin!");
        currentConversationEnglish.Add("You truly are wonderful, thanks!");
        // Index 3, the last entry this method adds; an index of 4 is out of range unless something
        // else was appended afterwards.
        currentConversationEnglish.Add("Thanks for saving her!");

        // The Chinese block must list its translations in the same order as the English block
        // above, because SetDialogLanguage uses one index for all languages and never matches
        // lines by their content.
        currentConversationChinese.Add("那是我喜欢的。谢谢！");
        currentConversationChinese.Add("感谢你的帮助， Elin！");
        currentConversationChinese.Add("你真的太好了，谢谢！");
        currentConversationChinese.Add("感谢你救了她！");

        // French entries start at index 0 of their own list. Each language list is separate, so
        // the order of the blocks within this method does not matter; only the order of the calls
        // within each list does.
        currentConversationFrench.Add("Ce fut l'une de mon espèce. Je vous remercie !");
        currentConversationFrench.Add("Merci pour l'aide, Elin !");
        currentConversationFrench.Add("Vous êtes vraiment formidable, merci !");
        currentConversationFrench.Add("Merci de l'avoir sauvée !");

        currentConversationGerman.Add("Das war einer meiner Art. Danke!");
        currentConversationGerman.Add("Vielen Dank für deine Hilfe, Elin!");
        currentConversationGerman.Add("Du bist wirklich wunderbar, danke!");
        currentConversationGerman.Add("Danke, dass du sie gerettet hast!");

        currentConversationRussian.Add("Он был моего вида. Спасибо!");
        currentConversationRussian.Add("Спасибо за помощь, Элин!");
        currentConversationRussian.Add("Ты на самом деле замечателен, спасибо!");
        currentConversationRussian.Add("Спасибо, что спасли ее!");

        currentConversationSpanish.Add("Ese era de los míos. ¡Gracias!");
        currentConversationSpanish.Add("¡Gracias por tu ayuda, Elin!");
        currentConversationSpanish.Add("¡Eres realmente maravillosa, gracias!");
        currentConversationSpanish.Add("¡Gracias por salvarla!");

    }

    /// <summary>
    /// Appends a single line to each language, so on empty lists only index 0 is valid. An index of
    /// 1 or more, from either CutsceneDialog.currentSentenceIndex or noOrdinaryTextIndex, goes out
    /// of range.
    /// </summary>
    public static void General_BoxStuckTalk()
    {
        //0
        currentConversationEnglish.Add("Are you trying to break the world?");

        // One Add per list keeps the six lengths equal. If one language got an extra line or lost
        // its line, the English-count guard in the loop would let through indexes that the other
        // list cannot serve.
        currentConversationChinese.Add("你是想把这个世界弄坏吗？");

        currentConversationFrench.Add("Vous essayez de casser le monde ?");

        currentConversationGerman.Add("Versuchst du, die Welt kaputt zu machen?");

        currentConversationRussian.Add("Ты пытаешься сломать мир?");

        // After this method, each of the six lists has grown by exactly one entry, whatever they
        // held before.
        currentConversationSpanish.Add("¿Estás intentando romper el mundo?");
    }

    /// <summary>
    /// Two lines per language, at indexes 0 and 1 on empty lists. The second line continues the
    /// first, so whoever drives the index has to step from 0 to 1 for the exchange to read in
    /// order.
    /// </summary>
    public static void Interphase_HopeLightTalk1()
    {
        //0
        currentConversationEnglish.Add("Quick! Catch me!");
        // Index 1. Worked through the loop: with currentSentenceIndex 1 and the preference set to
        // German, SetDialogLanguage shows the second German entry added below.
        currentConversationEnglish.Add("We need to save someone.");

        // The Chinese pair mirrors the English pair in order, entry for entry.
        currentConversationChinese.Add("赶快！跟着我！");
        currentConversationChinese.Add("我们需要去拯救一个人。");

        currentConversationFrench.Add("Vite ! Attrapez-moi !");
        currentConversationFrench.Add("Nous devons sauver quelqu'un.");

        currentConversationGerman.Add("Schnell! Fang mich!");
        currentConversationGerman.Add("Wir müssen jemanden retten.");

        currentConversationRussian.Add("Быстро! Поймай меня!");
        currentConversationRussian.Add("Нам нужно спасти кого-то.");

        currentConversationSpanish.Add("¡Rápido! ¡Ven conmigo!");
        currentConversationSpanish.Add("Tenemos que salvar a alguien.");
    }

    /// <summary>
    /// One line per language, so only index 0 is valid on empty lists. If it is called right after
    /// Interphase_HopeLightTalk1 without ClearAllLists, its line lands at index 2, behind that
    /// talk's two lines.
    /// </summary>
    public static void Interphase_HopeLightTalk2()
    {
        //0
        currentConversationEnglish.Add("Here we go, follow me now.");

        // Even a one-line talk must add to all six lists. Leaving one out would make that list one
        // entry shorter than English, and the shared index would go out of range only for that
        // language.
        currentConversationChinese.Add("我们马上出发，跟上我。");

        currentConversationFrench.Add("C'est parti, suivez-moi maintenant.");

        currentConversationGerman.Add("Auf geht’s, folge mir.");

        currentConversationRussian.Add("Начинаем, следуй за мной.");

        currentConversationSpanish.Add("Vamos, ¡sígueme!");
    }

    /// <summary>
    /// Three lines per language, at indexes 0 to 2 on empty lists. The loop's non-empty check
    /// passes as soon as this returns, so the next pass already shows whichever index is active,
    /// normally 0 at the start of a talk.
    /// </summary>
    public static void Level1_HopeLightTalk1()
    {
        //0
        currentConversationEnglish.Add("You must be wondering who needs your help.");
        // Index 1. The entries are independent strings; a longer or shorter sentence still takes
        // exactly one slot and moves the next line by one.
        currentConversationEnglish.Add("But I think you know who it is.");
        // Index 2, the last valid index for this talk on empty lists; index 3 throws from
        // SetDialogLanguage.
        currentConversationEnglish.Add("Just follow me, I'll take you there.");

        // Chinese entries follow the English order, so Chinese index 0 translates English index 0
        // and so on through 2.
        currentConversationChinese.Add("你一定在好奇是谁需要你的帮助。");
        currentConversationChinese.Add("但是我觉得你认识她。");
        currentConversationChinese.Add("请跟着我，我会带你过去。");

        currentConversationFrench.Add("Vous devez vous demander qui a besoin de votre aide.");
        currentConversationFrench.Add("Mais je pense que vous savez de qui je parle.");
        currentConversationFrench.Add("Juste suivez-moi, je vous emmènerai là-bas.");

        currentConversationGerman.Add("Du fragst dich bestimmt, wer deine Hilfe braucht.");
        currentConversationGerman.Add("Aber ich glaube, du weißt, wer es ist.");
        currentConversationGerman.Add("Folge mir einfach. Ich bringe dich dorthin.");

        currentConversationRussian.Add("Тебе должно быть интересно, кто нуждается в твоей помощи.");
        currentConversationRussian.Add("Но я думаю, ты знаешь, кто это.");
        currentConversationRussian.Add("Просто следуй за мной, я отведу тебя туда.");

        currentConversationSpanish.Add("Debes estar preguntándote quien necesita tu ayuda.");
        currentConversationSpanish.Add("Pero creo que sabes quien es.");
        currentConversationSpanish.Add("Ven conmigo, te llevaré allí.");
    }

    /// <summary>
    /// Three lines per language, at indexes 0 to 2 on empty lists. It has the same shape as
    /// Level1_HopeLightTalk1, so a caller that steps an index from 0 to 2 can drive either talk
    /// unchanged.
    /// </summary>
    public static void Level1_HopeLightTalk2()
    {
        //0
        currentConversationEnglish.Add("Beautiful, caring world, right?");
        currentConversationEnglish.Add("But don't be fooled, danger lies ahead!");
        // Index 2, the final line of this talk.
        currentConversationEnglish.Add("You'll need your wings for this journey.");

        currentConversationChinese.Add("美丽，有爱心，对吗？");
        currentConversationChinese.Add("但是别被迷惑了，危险还在前方！");
        currentConversationChinese.Add("你需要使用翅膀来完成这次旅途。");

        // French index 0; the three French entries occupy the same slots as the three English
        // ones.
        currentConversationFrench.Add("Magnifique, monde solidaire, n'est-ce pas ?");
        currentConversationFrench.Add("Mais détrompez-vous, un danger nous attend !");
        currentConversationFrench.Add("Vous aurez besoin de vos ailes pour ce voyage.");

        currentConversationGerman.Add("Eine wunderschöne, fürsorgliche Welt, nicht wahr?");
        currentConversationGerman.Add("Aber lass dich nicht täuschen, Gefahr ist im Verzug!");
        currentConversationGerman.Add("Du brauchst deine Flügel für dieses Abenteuer.");

        currentConversationRussian.Add("Красивый и заботливый мир, не так ли?");
        currentConversationRussian.Add("Но не обманывай себя, опасность ждет впереди!");
        currentConversationRussian.Add("Тебе понадобятся крылья для этого путешествия.");

        currentConversationSpanish.Add("Un mundo bonito y amable, ¿verdad?");
        currentConversationSpanish.Add("No te dejes engañar, ¡los peligros aguardan!");
        currentConversationSpanish.Add("Necesitarás tus alas para este viaje.");
    }

    /// <summary>
    /// One line per language, so only index 0 is valid when the lists start empty.
    /// </summary>
    public static void Level1_HopeLightTalk3()
    {
        //0
        currentConversationEnglish.Add("There we go! Now keep going…");

        // Single-entry block for Chinese; its list length goes up by one, matching the English
        // list.
        currentConversationChinese.Add("我们走！现在继续...");

        currentConversationFrench.Add("Allons-y ! Continuez maintenant…");

        currentConversationGerman.Add("So ist es richtig! Mach weiter so ...");

        currentConversationRussian.Add("Пора! Продолжай идти вперед...");

        currentConversationSpanish.Add("¡Eso es! Ahora continúa");
    }

    /// <summary>
    /// Four lines per language, at indexes 0 to 3 on empty lists.
    /// </summary>
    public static void Level1_SlothTalk()
    {
        //0
        currentConversationEnglish.Add("You are supposed to save him? Huh, funny…");
        // Index 1. Length does not matter for indexing: a long sentence is still one list entry,
        // and the following line is index 2.
        currentConversationEnglish.Add("I could do it, but it would be such a drag to move, it's nice here…");
        currentConversationEnglish.Add("You're really the one? Then go, save him, save the world.");
        // Index 3, the last entry; the Chinese, French, German, Russian and Spanish blocks below
        // also end at their index 3.
        currentConversationEnglish.Add("God, you're such a drag. Go already, let me rest!");

        // Chinese index 0; adding or removing an entry in this block alone would make Chinese
        // readers see different sentences from English readers at the same index.
        currentConversationChinese.Add("你应该救他吗？嗯，有趣...");
        currentConversationChinese.Add("我能去救他，但是路途太艰险了，这里多好...");
        currentConversationChinese.Add("你真的是拯救他的人吗？那就出发，拯救他，挽救世界。");
        currentConversationChinese.Add("天啊，你真沉。走吧，让我休息！");

        currentConversationFrench.Add("Vous êtes supposé le sauver ? Hein, marrant…");
        currentConversationFrench.Add("Je pourrais le faire, mais ce serait difficile de se déplacer, il est bien ici …");
        currentConversationFrench.Add("Vous êtes vraiment le choisi ? Donc allez-y, sauvez-le, sauvez le monde.");
        currentConversationFrench.Add("Mon Dieu, vous êtes une vraie corvée. Partez déjà, laissez-moi me reposer !");

        currentConversationGerman.Add("Du sollst ihn retten? Haha, witzig...");
        currentConversationGerman.Add("Ich könnte es machen, aber ich habe keine Lust, rauszugehen. Es ist so angenehm hier...");
        currentConversationGerman.Add("Bist du wirklich der Eine? Dann brich auf und rette ihn, rette die Welt.");
        currentConversationGerman.Add("Mein Gott, du bist so eine Nervensäge. Geh schon, lass mich ausruhen!");

        currentConversationRussian.Add("Тебе надо спасти его? Ха, смешно...");
        currentConversationRussian.Add("Я могла бы это сделать, но мне так не хочется куда-то двигаться, тут так хорошо...");
        currentConversationRussian.Add("Ты действительно тот человек? Тогда иди, спаси его, спаси наш мир.");
        currentConversationRussian.Add("Боже, ты такой зануда. Иди уже, дай мне отдохнуть!");

        currentConversationSpanish.Add("¿Se supone que tú vas a salvarlo? Ah, que gracioso...");
        currentConversationSpanish.Add("Podría hacerlo, pero sería una lata moverse, se está bien aquí ...");
        currentConversationSpanish.Add("¿Eres realmente el elegido? Entonces ve, sálvalo, salva el mundo.");
        currentConversationSpanish.Add("Dios, eres un fastidio. Véte de una vez, ¡déjame descansar!");
    }

    /// <summary>
    /// Four lines per language, at indexes 0 to 3 on empty lists, the same count as
    /// Level1_SlothTalk, so both talks accept the same index range.
    /// </summary>
    public static void Level1_GreedTalk()
    {
        //0
        currentConversationEnglish.Add("Hey! Don't touch that! It's mine!");
        // Index 1. A line that holds several sentences is still shown as one Text value; the loop
        // does not split entries.
        currentConversationEnglish.Add("I want it all, I am the King! I should save us all… Hey, were you eavesdropping?");
        currentConversationEnglish.Add("If you don't remember, I'm the King! Look at my shiny crown! Now leave me alone.");
        // Index 3, the last line of this talk.
        currentConversationEnglish.Add("Obey your king and leave me alone. And don't touch anything!");

        currentConversationChinese.Add("嗨！别碰它！这是我的！");
        currentConversationChinese.Add("我都想要，我就是国王！我应该拯救大家...嗨，你是在偷听吗？");
        currentConversationChinese.Add("如果你忘了，请记住我就是国王！看看我头上闪闪发光的皇冠！现在请离开我。");
        currentConversationChinese.Add("服从你的国王，请离开我。别碰任何东西！");

        currentConversationFrench.Add("Hé !Ne touchez pas ça !C'est à moi !");
        currentConversationFrench.Add("Je veux tout, je suis le roi ! Je devrais nous sauver tous ... Hé, étiez-vous à l'écoute ?");
        currentConversationFrench.Add("Si vous ne vous souvenez pas, je suis le roi ! Regardez ma couronne brillante ! Maintenant laissez moi tranquille.");
        currentConversationFrench.Add("Obeissez à votre roi et laissez moi tranquille. Et ne touchez à rien !");

        // German index 0. The German block's four entries line up with the English block's four.
        currentConversationGerman.Add("Hey! Fass das nicht an! Es gehört mir!");
        currentConversationGerman.Add("Ich will alles, ich bin der König! Ich sollte uns alle retten ... Hey, hast du etwa gelauscht?");
        currentConversationGerman.Add("Falls du dich nicht erinnerst, ich bin der König! Sieh meine glänzende Krone! Lass mich jetzt allein.");
        currentConversationGerman.Add("Gehorche deinem König und lass mich alleine. Und fass nichts an!");

        currentConversationRussian.Add("Привет! Не трогай! Это мое!");
        currentConversationRussian.Add("Я хочу все, я же король! Я должен спасти нас всех... Эй, ты подслушивала?");
        currentConversationRussian.Add("Если вы не помните, я король! Посмотрите на мою блестящую корону! Теперь оставьте меня в покое.");
        currentConversationRussian.Add("Слушай своего короля и оставь меня в покое. И ничего не трогай!");

        currentConversationSpanish.Add("¡Oye! ¡No toques éso! ¡Es mío!");
        currentConversationSpanish.Add("¡Lo quiero todo, soy el Rey! Debería salvarnos a todos... oye, ¿por casualidad me estás escuchando?");
        currentConversationSpanish.Add("¡Por si no lo recuerdas, soy el Rey! ¡Mira mi brillante corona! Ahora déjame solo. ");
        currentConversationSpanish.Add("Obedece a tu rey y déjame solo. ¡Y no toques nada!");
    }

    /// <summary>
    /// Nine lines per language, at indexes 0 to 8 on empty lists. This is the longest of the Level1
    /// talks, so the index driving it has to be able to reach 8.
    /// </summary>
    public static void Level1_HopeLightLastTalk()
    {
        //0
        currentConversationEnglish.Add("Oh, honey, I never meant to leave you to him without warning…");
        // Index 1.
        currentConversationEnglish.Add("That was the dark entity of this world. He takes what we hold closest to our hearts.");
        currentConversationEnglish.Add("Oh, he took your wings?! But…");
        currentConversationEnglish.Add("But you can't save your friend without wings!");
        // Index 4 holds only an ellipsis in every language. It is still a slot: removing it from
        // one list would shift that language's later lines, so that index 5 would show the line
        // meant for index 6.
        currentConversationEnglish.Add("...");
        currentConversationEnglish.Add("Wait! I gifted you those wings that he took. You can still awaken your own…");
        currentConversationEnglish.Add("But that's nearly impossible in such a short amount of time…");
        currentConversationEnglish.Add("The key to finding them is inside this world, I hope you'll make it in time.");
        // Index 8, the last valid index on empty lists.
        currentConversationEnglish.Add("Now cheer up! And go find your wings! Save your friend.");


        currentConversationChinese.Add("噢，亲爱的，没有警告的话，我绝不会离开你去找他..");
        currentConversationChinese.Add("那是这个世界的黑暗面。他拿走了我们心中最珍贵的东西。");

        // Blank lines between Add calls have no effect on indexing, since only the order of the
        // calls counts, so this entry is still Chinese index 2 and matches English index 2.
        currentConversationChinese.Add("啊，他拿走了你的翅膀？！但是...");
        currentConversationChinese.Add("但是没有翅膀的话，你就没法去救你的朋友！");
        currentConversationChinese.Add("...");
        currentConversationChinese.Add("等等！我把你失去的翅膀当礼物送给你。你还可以唤醒你自己的...");
        currentConversationChinese.Add("但是在这么短的时间里，那几乎是不可能的...");
        currentConversationChinese.Add("找到他们的钥匙在这个世界里，我希望你能及时完成。");
        currentConversationChinese.Add("现在振作起来！去找到你的翅膀！挽救你的朋友。");


        // French index 0 of nine.
        currentConversationFrench.Add("Oh, chéri, jamais je n'eus l'intention de te laisser à lui sans le dire…");
        currentConversationFrench.Add("Ce fut la sombre entité de ce monde. Il prend ce que nous tenons le plus à cœur.");
        currentConversationFrench.Add("Oh, il a pris tes ailes ?! Mais…");
        currentConversationFrench.Add("Mais tu ne peux pas sauver ton ami sans tes ailes !");
        currentConversationFrench.Add("...");
        currentConversationFrench.Add("Attendez ! C'est moi qui vous ai donné ces ailes qu'il a prises. Vous pouvez toujours éveiller les vôtres…");
        currentConversationFrench.Add("Mais ceci est presque impossible dans une durée aussi courte…");
        currentConversationFrench.Add("La clé pour les trouver est dans ce monde, j'espère que vous pourrez le faire à temps.");
        currentConversationFrench.Add("Maintenant consolez-vous ! Et allez chercher vos ailes ! Sauvez votre ami.");

        currentConversationGerman.Add("Ach Herz, ich hatte nie die Absicht, dich mit ihm ohne eine Warnung allein zu lassen …");
        currentConversationGerman.Add("Das war das dunkle Wesen dieser Welt. Es reißt das an sich, woran unser Herz am meisten hängt. ");
        currentConversationGerman.Add("Oh, er hat dir deine Flügel weggenommen? Aber …");
        currentConversationGerman.Add("Aber du kannst deinen Freund nicht ohne Flügel retten!");
        currentConversationGerman.Add("...");
        currentConversationGerman.Add("Warte! Ich habe dir diese Flügel geschenkt, die er dir weggenommen hat. Du kannst immernoch deine eigenen wachrufen ..");
        currentConversationGerman.Add("Aber das ist fast unmöglich in so einer kurzen Zeit …");
        currentConversationGerman.Add("Der Schlüssel, um sie zu finden, ist im Innern dieser Welt. Ich hoffe, du schaffst es rechtzeitig.");
        currentConversationGerman.Add("Kopf hoch! Und mach dich auf die Suche nach deinen Flügeln! Rette deinen Freund.");

        // Russian index 0; this block also adds nine entries, so indexes 0 to 8 stay valid when
        // the preference is Russian.
        currentConversationRussian.Add("О, дорогая, я никогда не хотел оставить тебя с ним без предупреждения...");
        currentConversationRussian.Add("Это была темная сущность этого мира. Она берет то, что мы держим ближе всего к сердцу.");
        currentConversationRussian.Add("О, он забрал твои крылья ?! Но…");
        currentConversationRussian.Add("Но ты не сможешь спасти своего друга без крыльев!");
        currentConversationRussian.Add("...");
        currentConversationRussian.Add("Подождите! Я подарил тебе те крылья, которые он забрал. Ты все еще можешь возродить свои собственные...");
        currentConversationRussian.Add("Но это практически невозможно в такой короткий промежуток времени…");
        currentConversationRussian.Add("Ключ, чтобы найти их, находиться в этом мире, я надеюсь, что у тебя выйдет сделать это.");
        currentConversationRussian.Add("Пора взбодриться! И найти свои крылья! Сохрани своего друга.");

        currentConversationSpanish.Add("Oh, cariño, no tuve oportunidad para avisarte...");
        currentConversationSpanish.Add("Esa es la oscuridad que puebla este mundo. Se lleva lo que más apreciamos.");
        currentConversationSpanish.Add("¿Se llevó tus alas? Pero...");
        currentConversationSpanish.Add("¡Pero no puedes salvar a tu amigo sin tus alas!");
        currentConversationSpanish.Add("...");
        currentConversationSpanish.Add("¡Espera! Yo te regalé las alas que se llevó. Pero aún puedes despertar las tuyas...");
        currentConversationSpanish.Add("Pero eso es practicamente imposible en tan poco tiempo...");
        currentConversationSpanish.Add("La clave para encontrarlos está dentro de este mundo. Espero que lo consigas a tiempo.");
        currentConversationSpanish.Add("¡Alegra esa cara! ¡Y ve a buscar tus alas! Salva a tu amigo.");
    }

    /// <summary>
    /// Five lines per language, at indexes 0 to 4 on empty lists.
    /// </summary>
    public static void Level2_BigEyedRobotTalk()
    {
        //0
        currentConversationEnglish.Add("Oh, hello there. Please, don't be scared.");
        // Index 1.
        currentConversationEnglish.Add("You know, they plugged me into this machine so I can live longer, but I'm in so much pain.");
        currentConversationEnglish.Add("I just want it to be all over, I doub't you would understand.");
        // Index 3. With currentSentenceIndex 3 and no saved Language key, the default English
        // selects this entry.
        currentConversationEnglish.Add("Listen, you see that switch over there? Use it, it will turn off the machine that is keeping me alive.");
        // Index 4, the last line; an index of 5 throws.
        currentConversationEnglish.Add("Please, just do it already. Use that switch over there to turn it off. I can't take it anymore.");

        currentConversationChinese.Add("噢，大家好。请别害怕。");
        currentConversationChinese.Add("你知道，他们把我放进这个机器里，让我活得久一点，但是这非常痛苦。");
        currentConversationChinese.Add("我就想赶快结束这一切，不知道你能理解吗。");
        currentConversationChinese.Add("听着，你看到那边的开关了吗？使用开关，关上这个维持我生命的机器。");
        currentConversationChinese.Add("请帮助我。使用那边的开关把机器关上。我再也受不了了。");

        // French index 0 of five.
        currentConversationFrench.Add("Oh, bonjour. S'il vous plaît, n'ayez pas peur.");
        currentConversationFrench.Add("Vous savez, ils m'ont bloqué dans cette machine afin que je puisse vivre plus longtemps, mais j'ai tellement mal.");
        currentConversationFrench.Add("Je veux juste que ça se termine, je doute que vous comprendriez.");
        currentConversationFrench.Add("Écoutez, vous voyez l'interrupteur là-bas ? Utilisez-le, il éteindra la machine qui me maintient en vie.");
        currentConversationFrench.Add("S'il vous plaît, juste faites-le. Utilisez l'interrupteur là-bas pour l'éteindre. Je ne peux plus supporter.");

        currentConversationGerman.Add("Oh, hallo! Bitte hab keine Angst.");
        currentConversationGerman.Add("Weißt du, sie haben mich in diese Maschine gesteckt, sodass ich länger lebe. Aber ich habe solche Schmerzen.");
        currentConversationGerman.Add("Ich will einfach nur, dass all das aufhört. Ich habe meine Zweifel, dass du das verstehen kannst.");
        currentConversationGerman.Add("Pass auf, siehst du den Schalter dort drüben? Wenn du ihn betätigst, wird die Maschine ausgeschaltet, die mich am Leben hält.");
        currentConversationGerman.Add("Bitte, mach es jetzt gleich. Betätige den Schalter dort drüben, um sie auszuschalten. Ich kann einfach nicht mehr.");

        currentConversationRussian.Add("О, привет. Пожалуйста, не бойся.");
        currentConversationRussian.Add("Знаешь, они подключили меня к этой машине, чтобы я смог жить дольше, но мне так больно.");
        currentConversationRussian.Add("Я просто хочу, чтобы все это закончилось, я думаю, тебе сложно это понять.");
        currentConversationRussian.Add("Слушай, ты видишь тот переключатель? Используй его, чтобы выключить машину, которая держит меня в живых.");
        currentConversationRussian.Add("Давай же, сделай это. Используй этот переключатель, чтобы выключить это. Я так больше не могу.");

        currentConversationSpanish.Add("Oh, ¡Hola! Por favor, no tengas miedo.");
        currentConversationSpanish.Add("Sabes, me conectaron a esta máquina para que pueda vivir más tiempo, pero sufro un dolor enorme.");
        currentConversationSpanish.Add("Sólo quiero que todo termine de una vez. No creo que lo entendieses.");
        currentConversationSpanish.Add("Escucha, ¿ves aquel interruptor? Usalo, apagará la máquina que me mantiene con vida.");
        currentConversationSpanish.Add("Por favor, hazlo. Utiliza ese interruptor para apagarla. No puedo soportarlo más.");
    }

    /// <summary>
    /// Five lines per language, at indexes 0 to 4 on empty lists.
    /// </summary>
    public static void Level2_HopeLightBigRobotTalk()
    {
        //0
        currentConversationEnglish.Add("The remnants of this world can truly be amazing.");
        // Index 1.
        currentConversationEnglish.Add("You can create so much with enough imagination.");
        currentConversationEnglish.Add("You need to save your friend, or all of this will disappear soon.");
        currentConversationEnglish.Add("It is your quest to restore this world to it's former beauty and rid it of the darkness that plagues it.");
        // Index 4, the last entry of this talk.
        currentConversationEnglish.Add("Go now Elin, please save us, it breaks my heart to witness this.");

        // Chinese index 0; this block also adds five entries.
        currentConversationChinese.Add("这个世界里的遗迹真的很神奇。");
        currentConversationChinese.Add("你可以用想象力创造出非常多的东西。");
        currentConversationChinese.Add("你需要挽救你的朋友，否则他们很快就会消失。");
        currentConversationChinese.Add("将这个世界恢复曾经的美丽，摆脱厄运般的黑暗是你的任务。");
        currentConversationChinese.Add("去吧，Elin，请救救我们。我真想看到这一天。");

        currentConversationFrench.Add("Les restes de ce monde peuvent vraiment être incroyables.");
        currentConversationFrench.Add("Vous pouvez créer autant avec assez d'imagination.");
        currentConversationFrench.Add("Vous devez sauver votre ami, sinon tout cela disparaîtra bientôt.");
        currentConversationFrench.Add("C'est votre quête de restaurer ce monde à son ancienne beauté et le débarrasser de l'obscurité qui le sévit.");
        currentConversationFrench.Add("Allez maintenant Elin, sauvez-nous s'il vous plaît, il me brise le cœur de témoigner cela.");

        currentConversationGerman.Add("Die Überreste dieser Welt können wirklich großartig sein.");
        currentConversationGerman.Add("Mit genug Phantasie kann man so viel schaffen.");
        currentConversationGerman.Add("Du musst deinen Freund retten oder all das wird bald verschwinden.");
        currentConversationGerman.Add("Es ist deine Aufgabe, der Welt ihre vormalige Schönheit wiederzugeben und sie von der Dunkelheit zu befreien, die sie befallen hat.");
        currentConversationGerman.Add("Geh jetzt Elin, bitte rette uns. Es bricht mir das Herz, dies mit anzusehen.");

        currentConversationRussian.Add("Остатки этого мира могут быть действительно удивительными.");
        currentConversationRussian.Add("Ты можешь создать так много, имея достаточное воображение.");
        currentConversationRussian.Add("Тебе надо спасти своего друга, или все это быстро исчезнет.");
        currentConversationRussian.Add("Это твой квест восстановить наш мир к его былой красоте и избавить его от темноты, которая отравляет все вокруг.");
        currentConversationRussian.Add("Ступай же, Элин, спаси нас, пожалуйста, как же больно быть свидетелем этого.");

        currentConversationSpanish.Add("Los restos de este mundo pueden ser realmente sorprendentes.");
        currentConversationSpanish.Add("Puedes crear tanto con suficiente imaginación.");
        currentConversationSpanish.Add("Necesitas salvar a tu amigo o todo ésto desaparecerá.");
        currentConversationSpanish.Add("Es tu misión devolver al mundo a su belleza original y destruir la oscuridad que lo infecta.");
        currentConversationSpanish.Add("Ve Elin, sálvanos por favor, me destroza el corazón ser testigo de ésto.");
    }

    /// <summary>
    /// Six lines per language, at indexes 0 to 5 on empty lists.
    /// </summary>
    public static void Level2_HopeLightSecretRoom1Talk()
    {
        //0
        currentConversationEnglish.Add("So, you found this place.");
        // Index 1. This entry and the next read as one sentence split across two slots, so showing
        // index 1 on its own leaves the thought unfinished until the index moves to 2.
        currentConversationEnglish.Add("You see Elin, sometimes…");
        currentConversationEnglish.Add("Sometimes people get hurt, sometimes they are sad and hurt.");
        currentConversationEnglish.Add("And this is what they do, they hide those emotions, they run away from the memories.");
        currentConversationEnglish.Add("It is sad when you stumble upon people's wounds like this, but it is what makes humans human.");
        // Index 5, the last line.
        currentConversationEnglish.Add("Come on, do what you came here to do and leave, let's not poke this wound for too long.");

        // Chinese index 0 of six.
        currentConversationChinese.Add("那么，你找到了这个地方。");
        currentConversationChinese.Add("Elin你看，有时...");
        currentConversationChinese.Add("有时人会受到伤害，有时他们会悲伤难过。");
        currentConversationChinese.Add("而这就是他们所做的，他们掩盖起这些情绪，躲避回忆。");
        currentConversationChinese.Add("当你无意间在人身上发现了这样的伤痕时，会让人很伤心，但这也就人生而为人的原因。");
        currentConversationChinese.Add("加油，完成你的任务然后离开，让我们尽量不要刺激这个伤痕，速战速决。");

        currentConversationFrench.Add("Alors, vous avez trouvé cet endroit.");
        currentConversationFrench.Add("Vous voyez Elin, parfois …");
        currentConversationFrench.Add("Parfois, les gens sont blessés, parfois, ils sont tristes et souffrants.");
        currentConversationFrench.Add("Et voici ce qu'ils font, ils cachent ces émotions, ils fuient les souvenirs.");
        currentConversationFrench.Add("C'est triste quand vous tombez sur les blessures des gens comme ça, mais c'est ce qui rend l'homme humain.");
        currentConversationFrench.Add("Allez, faites ce que vous êtes venu faire ici et partez, ne piquons pas la plaie pendant trop longtemps.");

        currentConversationGerman.Add("Du hast diesen Ort also gefunden.");
        currentConversationGerman.Add("Siehst du Elin, manchmal ...");
        currentConversationGerman.Add("Manchmal werden Menschen verletzt, manchmal sind sie traurig und gekränkt.");
        currentConversationGerman.Add("Und was sie tun, ist, diese Emotionen zu verstecken. Sie rennen vor ihren Erinnerungen davon.");
        currentConversationGerman.Add("Es ist traurig, wenn man auf Wunden von Menschen stößt, wie diese, aber sie sind es, die uns zu Menschen machen.");
        currentConversationGerman.Add("Komm schon, tu, wozu du hierher gekommen bist. Lass uns nicht länger Salz in diese Wunde reiben. ");

        currentConversationRussian.Add("Итак, тебе удалось найти это место.");
        currentConversationRussian.Add("Видишь, Элин, иногда...");
        currentConversationRussian.Add("Иногда люди получают травмы, иногда они грустные и обиженные.");
        currentConversationRussian.Add("И это то, что они делают, они скрывают эмоции, они убегают от воспоминаний.");
        currentConversationRussian.Add("Так грустно, когда ты сталкиваешься с ранами людей, как эта, но это то, что делает человека человеком.");
        currentConversationRussian.Add("Давай же, сделай то, ради чего ты пришла сюда, сделай это и уйди, не стоит ковырять эту рану слишком долго.");

        currentConversationSpanish.Add("Así que encontraste este lugar.");
        currentConversationSpanish.Add("Verás Elin, a veces...");
        currentConversationSpanish.Add("A veces la gente se lastima, a veces están tristes y heridos.");
        currentConversationSpanish.Add("Y ésto es lo que hacen, esconden esas emociones, huyen de los recuerdos.");
        currentConversationSpanish.Add("Es triste cuando tropiezas con las heridas de esta gente, pero es lo que hace humanos a los humanos.");
        currentConversationSpanish.Add("Venga, haz lo que viniste a hacer y márchate, no hurguemos en esta herida más de lo necesario.");

    }

    /// <summary>
    /// Two lines per language, at indexes 0 and 1 on empty lists.
    /// </summary>
    public static void Level2_HopeLightTalk1BeforeBoss()
    {
        //0
        currentConversationEnglish.Add("I can feel him, Elin! Finally! We're so close.");
        // Index 1, the last line of this talk.
        currentConversationEnglish.Add("But, there's something wrong. I can feel something else, be careful, please.");

        currentConversationChinese.Add("我能感受到他，Elin！终于！我们如此接近。");
        currentConversationChinese.Add("但是，有些不对劲。我能感受到其他什么东西，请小心。");

        currentConversationFrench.Add("Je peux le sentir, Elin ! Finalement ! Nous sommes si près.");
        currentConversationFrench.Add("Mais, il y a quelque chose de mal. Je sens quelque chose d'autre, faites attention, s'il vous plaît.");

        currentConversationGerman.Add("Ich kann ihn fühlen, Elin! Endlich! Wir sind ganz nah.");
        currentConversationGerman.Add("Aber irgendetwas stimmt hier nicht. Ich kann etwas anderes fühlen. Sei bitte vorsichtig.");

        currentConversationRussian.Add("Я чувствую его, Элин! Наконец-то! Мы так близки.");
        currentConversationRussian.Add("Но, что-то не так. Я чувствую что-то другое, осторожно, пожалуйста.");

        currentConversationSpanish.Add("¡Puedo sentirlo, Elin! ¡Por fin! Estamos tan cerca.");
        currentConversationSpanish.Add("Pero algo va mal. Puedo sentirlo, ten cuidado, por favor.");
    }

    /// <summary>
    /// One line per language, so only index 0 is valid on empty lists.
    /// </summary>
    public static void Level2_HopeLightTalk2BeforeBoss()
    {
        //0
        currentConversationEnglish.Add("There he is! But how can we put him down?");

        currentConversationChinese.Add("他在这！但是我们该如何打败他？");

        currentConversationFrench.Add("Le voilà ! Mais comment pouvons-nous le mettre à terre ?");

        currentConversationGerman.Add("Da ist er! Aber wie können wir ihn nur überwältigen?");

        currentConversationRussian.Add("Он тут! Но как мы можем уложить его?");

        currentConversationSpanish.Add("¡Ahí está! Pero ¿cómo podemos derrotarlo?");
    }

    /// <summary>
    /// One line per language. The three BeforeBoss talks hold 2, 1 and 1 lines. Loaded in a row
    /// without clearing, they would sit at indexes 0 to 1, 2 and 3, so clearing between them is
    /// what keeps each one at index 0.
    /// </summary>
    public static void Level2_HopeLightTalk3BeforeBoss()
    {
        //0
        currentConversationEnglish.Add("Go, catch him Elin, leave me be! Don't let him escape!");

        currentConversationChinese.Add("Elin。快去抓住他，别管我！别让他跑了！");

        currentConversationFrench.Add("Allez, attrapez-le Elin, laissez-moi tranquille ! Ne le laissez pas échapper !");

        currentConversationGerman.Add("Geh schon und fang ihn Elin, lass mich in Ruhe! Lass ihn nicht entrinnen!");

        currentConversationRussian.Add("Иди, поймай его, Элин, оставь меня в покое! Не дай ему уйти!");

        currentConversationSpanish.Add("Ve y atrápalo Elin, ¡déjame aquí! ¡No permitas que escape!");
    }

    /// <summary>
    /// Seven lines per language, at indexes 0 to 6 on empty lists.
    /// </summary>
    public static void Level2_HopeLightDeathTalk()
    {
        //0
        currentConversationEnglish.Add("Hold on!");
        // Index 1.
        currentConversationEnglish.Add("I can't do this for much longer. He can't be destroyed, but you did slow him down.");
        currentConversationEnglish.Add("Elin, I'm afraid that…Look, you need to wake up.");
        currentConversationEnglish.Add("You need to remember how powerful you really are. Spread your wings and fly.");
        currentConversationEnglish.Add("I'm burning out, my time is coming to an end.");
        currentConversationEnglish.Add("Thank you so much for the fond memories. I will always remember you.");
        // Index 6, the last valid index; an index of 7 throws ArgumentOutOfRangeException from
        // SetDialogLanguage.
        currentConversationEnglish.Add("Finish what we started, I believe in you. Goodbye old friend, it's been nice.");

        // Chinese index 0 of seven; the other four blocks below also add seven entries each.
        currentConversationChinese.Add("坚持住！");
        currentConversationChinese.Add("我坚持不了太久。你无法摧毁他，但确实拖慢了他。");
        currentConversationChinese.Add("Elin，我害怕...看，你需要觉醒。");
        currentConversationChinese.Add("你需要回忆起自己的强大。展开翅膀飞翔。");
        currentConversationChinese.Add("我筋疲力尽了，我的时间快到了。");
        currentConversationChinese.Add("感谢你为我带来的美好回忆。我会永远记得你。");
        currentConversationChinese.Add("完成任务，我相信你。再见，老朋友，有你真好。");

        currentConversationFrench.Add("Attendez !");
        currentConversationFrench.Add("Je ne peux faire ça plus longtemps. Il ne peut pas être détruit, mais vous l'avez bien ralenti.");
        currentConversationFrench.Add("Elin, je crains que ... Regardez, vous devez vous réveiller.");
        currentConversationFrench.Add("Vous devez vous rappeler à quel point vous êtes puissant. Déployez vos ailes et volez.");
        currentConversationFrench.Add("Je suis épuisé, mon temps tire à sa fin.");
        currentConversationFrench.Add("Merci beaucoup pour les beaux souvenirs. Je me souviendrai toujours de vous.");
        currentConversationFrench.Add("Terminez ce que nous avons commencé, je crois en vous. Adieu vieil ami, ça a été un plaisir.");

        currentConversationGerman.Add("Warte!");
        currentConversationGerman.Add("Ich kann das nicht länger machen. Er kann nicht vernichtet werden, aber du hast ihn zumindest gebremst.");
        currentConversationGerman.Add("Elin, leider … Sieh, du musst aufwachen.");
        currentConversationGerman.Add("Erinnere dich daran, wie stark du wirklich bist. Breite deine Flügel aus und fliege los.");
        currentConversationGerman.Add("Ich verglühe, meine Zeit geht zu Ende.");
        currentConversationGerman.Add("Vielen Dank für die schönen Erinnerungen, ich werde für immer an dich denken.");
        currentConversationGerman.Add("Bringe zu Ende, was wir begonnen haben. Ich glaube an dich. Auf Wiedersehen mein Freund, wir hatten eine tolle Zeit zusammen.");

        currentConversationRussian.Add("Держись!");
        currentConversationRussian.Add("Я не могу так продолжать слишком долго. Он не может быть уничтожен, но тебе удалось замедлить его.");
        currentConversationRussian.Add("Элин, я боюсь, что... Послушай, тебе надо проснуться.");
        currentConversationRussian.Add("Тебе нужно помнить, насколько мощным ты есть на самом деле. Расправь крылья и лети.");
        currentConversationRussian.Add("Я начинаю перегорать, мое время подходит к концу.");
        currentConversationRussian.Add("Большое спасибо за приятные воспоминания. Я буду всегда тебя помнить.");
        currentConversationRussian.Add("Закончи то, что мы начали, я верю в тебя. До свидания, старый друг, нам было хорошо вместе.");

        currentConversationSpanish.Add("¡Espera!");
        currentConversationSpanish.Add("No puedo hacer esto por mucho más tiempo. No podemos destruirlo, pero has conseguido frenarlo.");
        currentConversationSpanish.Add("Elin, me temo que... Mira, tienes que despertar.");
        currentConversationSpanish.Add("Necesitas recordar lo poderosa que eres. Extiende tus alas y vuela.");
        currentConversationSpanish.Add("Me estoy consumiendo, mi tiempo se acaba.");
        currentConversationSpanish.Add("Te doy las gracias por los buenos momentos. Nunca te olvidaré.");
        currentConversationSpanish.Add("Termina lo que comenzamos, creo en ti. Adios viejo amigo, fué bonito.");
    }

    /// <summary>
    /// Four lines per language, at indexes 0 to 3 on empty lists.
    /// </summary>
    public static void Level3_EnvyTalk1()
    {
        //0
        currentConversationEnglish.Add("Mhm…The grass is so much darker on the other side. I wish I was there.");
        // Index 1.
        currentConversationEnglish.Add("Oh, hello there. Where did you come from?");
        currentConversationEnglish.Add("I really like your wings, I wish I had wings like that.");
        // Index 3, the last line.
        currentConversationEnglish.Add("I wish I was as pretty as you.");

        currentConversationChinese.Add("啊...那一边的青草更加翠绿。我希望我能在那。");
        currentConversationChinese.Add("噢，大家好。你从哪里来？");
        currentConversationChinese.Add("我好喜欢你的翅膀，我也希望自己有这样的翅膀。");
        currentConversationChinese.Add("我希望自己和你一样漂亮。");

        currentConversationFrench.Add("Mhm ... L'herbe est tellement plus sombre de l'autre côté. J'aimerais bien être là.");
        currentConversationFrench.Add("Oh, bonjour. D'où venez-vous ?");
        currentConversationFrench.Add("J'aime vraiment vos ailes, j'aurais aimé avoir des ailes pareilles.");
        currentConversationFrench.Add("J'aurais aimé être aussi joli que vous.");

        currentConversationGerman.Add("Hmm, das Gras ist viel dunkler auf der anderen Seite. Ich wünschte, ich wäre dort.");
        currentConversationGerman.Add("Oh, hallo du! Wo kommst du her?");
        currentConversationGerman.Add("Mir gefallen deine Flügel wirklich. Ich wünschte, ich hätte Flügel wie diese.");
        currentConversationGerman.Add("Ich wünschte, ich wäre so hübsch wie du.");

        currentConversationRussian.Add("Ммм... Трава намного сочнее на другой стороне. Жаль, что я не там.!");
        currentConversationRussian.Add("О, привет. Откуда ты?");
        currentConversationRussian.Add("Мне очень нравятся твои крылья. Если бы у меня были крылья, как твои.");
        currentConversationRussian.Add("Я хотел бы быть настолько же красивым, как и ты.");

        currentConversationSpanish.Add("Mhm... La hierba es mucho más oscura al otro lado. Ojalá estuviese allí.");
        currentConversationSpanish.Add("Oh, ¡Hola! ¿De dónde has salido?");
        currentConversationSpanish.Add("Me gustan mucho tus alas, ojalá tuviese yo unas así.");
        currentConversationSpanish.Add("Ojalá fuese tan bonita como tú.");
    }

    /// <summary>
    /// Four lines per language, at indexes 0 to 3 on empty lists.
    /// </summary>
    public static void Level3_GluttonyTalk1()
    {
        //0
        currentConversationEnglish.Add("Hungry, hungry, me hungry! But me can not eat you! Boss says no-no.");
        // Index 1.
        currentConversationEnglish.Add("You fluffy and meaty, mmm.");
        currentConversationEnglish.Add("Me hungry since friend dark, not much to eat.");
        // Index 3, the last line of this talk.
        currentConversationEnglish.Add("Go away, or me eat you.");

        currentConversationChinese.Add("饿死啦，饿死啦，我饿死啦！但是我不能吃你！老板说不行。");
        currentConversationChinese.Add("你毛茸茸的，软软的。");
        currentConversationChinese.Add("没朋友以后我就好饿，吃不到东西。");
        currentConversationChinese.Add("快走，否则我就吃了你。");

        currentConversationFrench.Add("Affamé, affamé, moi affamé !Mais moi ne peux pas vous manger! Patron dit non - non.");
        currentConversationFrench.Add("Vous pelucheux et charnu, mmm.");
        currentConversationFrench.Add("Moi affamé depuis sombre ami, pas grand-chose à manger.");
        currentConversationFrench.Add("Eloignez-vous, ou moi vous mange.");

        currentConversationGerman.Add("Hungrig, hungrig, ich hungrig! Aber kann dich nicht essen ich! Der Chef sagt nein-nein.");
        currentConversationGerman.Add("Du flauschig und fleischig, mmm.");
        currentConversationGerman.Add("Ich hungrig seit Freund dunkel, nicht viel zu essen.");
        currentConversationGerman.Add("Geh weg oder ich essen dich.");

        currentConversationRussian.Add("Голодный, голодный, хочу есть! Но я не могу тебя съесть! Босс говорит, нет-нет.");
        currentConversationRussian.Add("Ты пушистый и неприличный, ммм.");
        currentConversationRussian.Add("Я голоден с времени, как друг потемнел, не так много, что можно поесть.");
        currentConversationRussian.Add("Уходи, или я съем тебя.");

        currentConversationSpanish.Add("¡Hambre, hambre, yo hambre! Pero yo no poder comerte. Jefe dice no-no.");
        currentConversationSpanish.Add("Tú esponjoso y carnoso, mmm.");
        currentConversationSpanish.Add("Yo hambre desde amigo oscuro, no mucho para comer.");
        currentConversationSpanish.Add("Tú ir, o yo comer tú.");
    }

    /// <summary>
    /// Five lines per language, at indexes 0 to 4 on empty lists. It is the first of five
    /// receptionist talks, with 5, 1, 1, 8 and 1 lines; each assumes it is read from index 0, so
    /// the lists are cleared between them.
    /// </summary>
    public static void Level3_HotelReceptionistPart1()
    {
        //0
        currentConversationEnglish.Add("Welcome to the 'End of Line Motel'");
        // Index 1.
        currentConversationEnglish.Add("Your visit has been booked in advance in anticipation.");
        currentConversationEnglish.Add("We are well aware of your speaking disability, therefore...");
        currentConversationEnglish.Add("We have placed specialized speaking switches in some rooms");
        // Index 4, the final entry.
        currentConversationEnglish.Add("Please enjoy your hopefuly short stay.");

        currentConversationChinese.Add("欢迎来到“Line Motel之端”");
        currentConversationChinese.Add("你已经提前预定入住。");
        currentConversationChinese.Add("我们了解到你有语言障碍，因此...");
        currentConversationChinese.Add("我们在一些房间里放置了特制的说话开关。");
        currentConversationChinese.Add("祝你住得愉快。");

        currentConversationFrench.Add("Bienvenue sur le 'End of Line Motel'.");
        currentConversationFrench.Add("Votre visite a été réservée à l'avance en prévision.");
        currentConversationFrench.Add("Nous sommes bien conscients de votre incapacité de parler, donc …");
        currentConversationFrench.Add("Nous avons placé des interrupteurs spécialisés dans les langues dans certaines chambres");
        currentConversationFrench.Add("Veuillez profiter de votre séjour, espérons court.");

        currentConversationGerman.Add("Willkommen im Motel 'Endstation'.");
        currentConversationGerman.Add("Ihr Besuch wurde im Voraus gebucht.");
        currentConversationGerman.Add("Wir wissen von deiner Sprachbehinderung, deshalb...");
        currentConversationGerman.Add("Haben wir in einigen Zimmern spezielle Sprechschalter installiert");
        currentConversationGerman.Add("Bitte genieße deinen hoffentlich kurzen Aufenthalt.");

        currentConversationRussian.Add("Добро пожаловать в «Мотель конца линии»");
        currentConversationRussian.Add("Ваш визит был забронирован заранее.");
        currentConversationRussian.Add("Мы хорошо осведомлены о вашей сложной инвалидности, поэтому...");
        currentConversationRussian.Add("Мы разместили специальные разговорные переключатели в некоторых номерах");
        currentConversationRussian.Add("Пожалуйста, наслаждайтесь, как мы надеемся, вашим коротким пребыванием.");

        currentConversationSpanish.Add("Bienvenido al 'Motel final de la linea'");
        currentConversationSpanish.Add("Tu visita ha sido reservada con antelación.");
        currentConversationSpanish.Add("Todos somos muy conscientes de tu discapacidad del habla, además...");
        currentConversationSpanish.Add("Hemos colocado interruptores especiales de habla en algunas habitaciones");
        currentConversationSpanish.Add("Por favor disfruta tu (con suerte) corta estancia.");
    }

    /// <summary>
    /// One line per language, so only index 0 is valid on empty lists. Appended straight after the
    /// five-line Part1 without clearing, it would land at index 5.
    /// </summary>
    public static void Level3_HotelReceptionisPart2()
    {
        //0
        currentConversationEnglish.Add("Property owned by Pride Inc.");

        currentConversationChinese.Add("财产由傲慢公司所有。");

        currentConversationFrench.Add("Propriété appartenant à Pride Inc.");

        currentConversationGerman.Add("Eigentum von Pride Inc.");

        currentConversationRussian.Add("Собственность Pride Inc.");

        currentConversationSpanish.Add("Propiedad de Pride Inc.");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelReceptionisPart3()
    {
        //0
        currentConversationEnglish.Add("SELF DESTRUCT MECHANISM INITIATED.");

        currentConversationChinese.Add("自毁模式启动。");

        currentConversationFrench.Add("MÉCANISME D'AUTODESTRUCTION INITIÉ.");

        currentConversationGerman.Add("SELBSTZERSTÖRENDER MECHANISMUS EINGESCHALTET.");

        currentConversationRussian.Add("МЕХАНИЗМ САМОУНИЧТОЖЕНИЯ ИНИЦИИРОВАН.");

        currentConversationSpanish.Add("MECANISMO DE AUTODESTRUCCIÓN ACTIVADO.");
    }

    /// <summary>
    /// Appends eight English lines, indexes 0–7. This is a long talk, the kind that can be driven
    /// through noOrdinaryTextIndex.
    /// </summary>
    public static void Level3_HotelReceptionisPart4()
    {
        //0
        currentConversationEnglish.Add("You really are lonely, aren't you? Out of all the creatures here, you are talking to a robot.");
        // Index 1. The Chinese, French, German, Russian and Spanish blocks below also add eight
        // entries each, so indexes 0 to 7 are valid whichever language is selected.
        currentConversationEnglish.Add("What the hell do you think I can tell you? The meaning of life? I'm not Siri.");
        currentConversationEnglish.Add("Or do you perhaps want me to tell you the weather? Or schedule an appointment?");
        currentConversationEnglish.Add("I'm not a bloody secretary, I'm just a sad little robot trying to make a living.");
        currentConversationEnglish.Add("I have children you know, do you even know how much oil costs these days?");
        currentConversationEnglish.Add("Just go to the elevator and let me do my damn job.");
        currentConversationEnglish.Add("First a divorce request, now this... Pff, who is she to tell me I have a drinking problem.");
        // Index 7. With only this talk loaded, noOrdinaryTextIndex 8 would pass the non-empty
        // check and then throw inside SetDialogLanguage.
        currentConversationEnglish.Add("Oh, ugh, I got carried away. Just... Let's keep this between the two of us, shall we?");


        // Chinese index 0 of eight.
        currentConversationChinese.Add("你真的很孤单，不是吗？这里有这么多生物，你却对着一个机器人说话。");
        currentConversationChinese.Add("你到底觉得我会告诉你什么？生命的意义？我不是Siri。");
        currentConversationChinese.Add("还是你希望我告诉你外面的天气？或者安排约会？");
        currentConversationChinese.Add("我可不是个佣人，我是只是个努力生存的，伤心的小机器人。");
        currentConversationChinese.Add("我有孩子，但是知道现在油价多贵吗？");
        currentConversationChinese.Add("上电梯去，别打扰我干这个无聊的工作。");
        currentConversationChinese.Add("开始是离婚申请，现在是...那个说我有酗酒问题的女人是谁。");
        currentConversationChinese.Add("哦，呃，我有点迷糊了。只是...让我们别牵扯到第三个人，好吗？");

        currentConversationFrench.Add("Vous êtes vraiment seul, non ? De toutes les créatures ici, vous parlez à un robot.");
        currentConversationFrench.Add("Qu'est-ce que vous croyez je peux vous dire ? Le sens de la vie ? Je ne suis pas Siri.");
        currentConversationFrench.Add("Ou vous voulez peut-être que je vous dise le temps qu'il fait ? Ou prendre un rendez-vous ?");
        currentConversationFrench.Add("Je ne suis pas votre secrétaire, je suis juste un petit robot triste essayant de gagner sa vie.");
        currentConversationFrench.Add("J'ai des enfants, vous le connaissez, savez-vous même combien coûte le pétrole ces jours-ci ?");
        currentConversationFrench.Add("Juste allez à l'ascenseur et laissez-moi faire mon putain de travail.");
        currentConversationFrench.Add("D'abord une demande de divorce, maintenant ça ... Pff, qui est-elle à me dire que j'ai un problème d'alcool.");
        currentConversationFrench.Add("Oh, ugh, je me suis laissé emporter. Juste ... Gardons ça entre nous, d'accord ?");

        currentConversationGerman.Add("Du bist wirklich einsam, nicht wahr? Von allen Wesen redest du ausgerechnet mit einem Roboter.");
        currentConversationGerman.Add("Was zum Teufel denkst du, kann ich dir schon erzählen? Das Geheimnis des Lebens? Ich bin nicht Siri.");
        currentConversationGerman.Add("Oder vielleicht möchtest du, dass ich dir den Wetterbericht durchgebe? Oder eine Termin vereinbare?");
        currentConversationGerman.Add("Ich bin kein verdammter Sekretär. Ich bin nur ein trauriger, kleiner Roboter, der versucht, über die Runden zu kommen.");
        currentConversationGerman.Add("Ich habe Kinder, weißt du. Hast du überhaupt eine Vorstellung, wie viel Öl diese Tage kostet?");
        currentConversationGerman.Add("Geh du zum Aufzug und lass mich meine verdammte Arbeit machen.");
        currentConversationGerman.Add("Erst eine Scheidungsurteil, jetzt das ... Pff, wie kann sie behaupten, ich hätte ein Alkoholproblem.");
        currentConversationGerman.Add("Oh, jetzt habe ich es übertrieben. Lass uns das unter uns behalten, oder?");

        currentConversationRussian.Add("Тебе действительно одиноко, не так ли? Из всех существ здесь ты говоришь с роботом.");
        currentConversationRussian.Add("Какого черта! Ты думаешь, что я могу тебе это сказать? В чем смысл жизни? Я не Siri.");
        currentConversationRussian.Add("Или, возможно, тебе хочется, чтобы я рассказал о погоде? Или сделал запись в календаре?");
        currentConversationRussian.Add("Я не чертов секретарь, я просто грустный маленький робот, пытающийся заработать на жизнь.");
        currentConversationRussian.Add("Ты знаешь, у меня есть дети, ты даже знаешь, сколько сейчас стоит нефть?");
        currentConversationRussian.Add("Просто иди к лифту и позволь мне делать мою чертову работу.");
        currentConversationRussian.Add("Сначала запрос на развод, теперь это... Пфф, кто она такая, чтобы говорить мне, что у меня есть проблемы с алкоголем.");
        currentConversationRussian.Add("Ой, тьфу, я увлекся. Просто ... Давай держать это между нами двумя, хорошо?");

        currentConversationSpanish.Add("Eres muy muy solitario, ¿verdad? De todas las criaturas por aquí, prefieres hablar con un robot.");
        currentConversationSpanish.Add("¿Qué demonios crees que puede decirte alguien como yo? ¿El sentido de la vida? No soy Siri.");
        currentConversationSpanish.Add("¿O quizá quieres que te haga una predicción del tiempo? ¿Programarte una cita mañana?");
        currentConversationSpanish.Add("No soy una maldita secretaria, sólo soy un triste y pequeño robot que intenta ganarse la vida.");
        currentConversationSpanish.Add("Tengo hijos, ¿sabes? ¿Tienes idea de lo mucho que cuesta el aceite hoy en día?");
        currentConversationSpanish.Add("Simplemente ve al ascensor y déjame hacer mi maldito trabajo.");
        currentConversationSpanish.Add("Primero una petición de divorcio, ahora ésto... Pff, ¿quién es ella para decirme que tengo problemas con la bebida?");
        currentConversationSpanish.Add("Eh, ugh, me dejé llevar. Que ésto quede entre nosotros, ¿de acuerdo?");
    }

    /// <summary>
    /// One line per language, so only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelReceptionisPart5()
    {
        //0
        currentConversationEnglish.Add("You are now on hold. Please enjoy the eerie elevator music that comes.");

        currentConversationChinese.Add("正在为你接通。请享受一段怪异的电梯音乐。");

        currentConversationFrench.Add("Vous êtes maintenant en attente. Veuillez profiter de la mystérieuse musique qui provient de l'ascenseur.");

        currentConversationGerman.Add("Du bist etzt in der Warteschleife. Bitte genieße die unheimliche Fahrstuhlmusik, die nun folgt.");

        currentConversationRussian.Add("Теперь вы в режиме ожидания. Пожалуйста, наслаждайтесь жуткой музыкой, которая звучит в лифте.");

        currentConversationSpanish.Add("Ahora estás en espera. Por favor, disfruta de la inquietante música de ascensor que viene.");
    }

    /// <summary>
    /// Four lines per language, at indexes 0 to 3 on empty lists.
    /// </summary>
    public static void Level3_HotelSlothPart1()
    {
        //0
        currentConversationEnglish.Add("Oh, greetings little one.");
        // Index 1.
        currentConversationEnglish.Add("You’ve made it far, I’m surprised, no really, I thought you’d end up dead in some dirty hole.");
        currentConversationEnglish.Add("Say, you must be tired.");
        // Index 3, the last line.
        currentConversationEnglish.Add("Why don’t you just sit here, for one minute and do nothing? I’m serious, just don’t move a muscle.");

        currentConversationChinese.Add("噢，小家伙，你好啊。");
        currentConversationChinese.Add("你干的不错，我挺吃惊的，哦不，真的很吃惊，我想你已经死在某个肮脏的地洞里了。");
        currentConversationChinese.Add("你一定累了吧。");
        currentConversationChinese.Add("为什么不坐在这里休息一分钟，不干别的呢？我是认真的，不要动。");

        currentConversationFrench.Add("Oh, salutations petit.");
        currentConversationFrench.Add("Vous avez avancé jusqu'ici, je suis surpris, non sérieusement, je pensais que tu finiras mort dans un trou sale.");
        currentConversationFrench.Add("Dites, vous devez être fatigué.");
        currentConversationFrench.Add("Pourquoi ne pas t'assoir simplement ici, pendant une minute et ne fais rien ? Je suis sérieux, juste ne bouge pas un muscle.");

        currentConversationGerman.Add("Oh, sei gegrüßt Kleiner.");
        currentConversationGerman.Add("Du hast es wirklich weit geschafft. Ich bin überrascht. Ich dachte, du verendest irgendwo in einem dunklen Loch.");
        currentConversationGerman.Add("Sag, du musst müde sein.");
        currentConversationGerman.Add("Warum setzt du dich nicht einfach für eine Minute dorthin und machst gar nichts? Es ist mein Ernst, bewege keinen einzigen Muskel.");

        currentConversationRussian.Add("О, привет малышка.");
        currentConversationRussian.Add("Тебе удалось далеко пройти. Я удивлен, на самом деле, я думал, что ты в конечном итоге умрешь в какой-то грязной дыре.");
        currentConversationRussian.Add("Ты наверное устал.");
        currentConversationRussian.Add("Почему бы тебе просто не посидеть здесь в течение одной минуты и ничего не делать? Серьезно, просто не шевелись.");

        currentConversationSpanish.Add("Saludos pequeño.");
        currentConversationSpanish.Add("Has llegado muy lejos, estoy sorprendido. En serio, pensé que acabarías muerto en algún agujero.");
        currentConversationSpanish.Add("Debes estar cansado.");
        currentConversationSpanish.Add("¿Por qué no te sientas aquí un momento y te estás quieto? Va en serio, no muevas ni un músculo.");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelSlothPart2()
    {
        //0
        currentConversationEnglish.Add("Why are you so stubborn? Get out of here, the little princess wanted to talk to you upstairs.");

        currentConversationChinese.Add("你怎么这么固执？离开这里，小公主想在楼上和你说话。");

        currentConversationFrench.Add("Pourquoi êtes-vous si têtu ? Sortez d'ici, la petite princesse voulait vous parler à l'étage.");

        currentConversationGerman.Add("Warum bist du so stur? Mach, dass du hier rauskommst. De kleine Prinzessin wollte im Obergeschoss mit dir sprechen?");

        currentConversationRussian.Add("Почему ты так упряма? Убирайся отсюда, маленькая принцесса хотела поговорить с тобой наверху.");

        currentConversationSpanish.Add("¿Por qué eres tan terco? Lárgate de aquí, la princesita quería hablar contigo en el piso de arriba.");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelSlothPart3()
    {
        //0
        currentConversationEnglish.Add("See, being lazy always pays off.");

        currentConversationChinese.Add("看，懒人有懒福。");

        currentConversationFrench.Add("Voyez-vous, être paresseux paie toujours.");

        currentConversationGerman.Add("Siehst du, faul zu sein, lohnt sich immer.");

        currentConversationRussian.Add("Смотри, быть ленивым всегда окупается.");

        currentConversationSpanish.Add("Ves, ser vago tiene su recompensa.");
    }

    /// <summary>
    /// Two lines per language, at indexes 0 and 1 on empty lists.
    /// </summary>
    public static void Level3_HotelAnger()
    {
        //0
        currentConversationEnglish.Add("What do you want?! Get out! I'll break your bones!");
        // Index 1, the last line of this talk.
        currentConversationEnglish.Add("Also, don't feed that giant worm anymore! He's already too fat.");

        currentConversationChinese.Add("你想要什么？！滚出去！要么我打断你的腿！");
        currentConversationChinese.Add("而且，别再喂那个大虫子了！它已经很胖了。");

        currentConversationFrench.Add("Qu'est-ce que vous voulez ?! Sortez ! Je vais briser vos os !");
        currentConversationFrench.Add("Aussi, ne nourrissez plus ce ver géant ! Il est déjà assez gros.");

        currentConversationGerman.Add("Was willst du?! Hau ab! Ich brech dir alle Knochen!");
        currentConversationGerman.Add("Und füttere den Riesenwurm nicht mehr! Er ist schon zu fett.");

        currentConversationRussian.Add("Что ты хочешь?! Убирайся! Я сломаю твои кости!");
        currentConversationRussian.Add("А еще, больше не корми того гигантского червя! Он уже слишком толстый.");

        currentConversationSpanish.Add("¿Qué quieres?¡Lárgate! ¡O te romperé los huesos!");
        currentConversationSpanish.Add("¡Y no des de comer a ese gusano gigante? Ya está bastante gordo.");
    }

    /// <summary>
    /// Two lines per language, at indexes 0 and 1 on empty lists.
    /// </summary>
    public static void Level3_HotelGluttonyPart1()
    {
        //0
        currentConversationEnglish.Add("Friend! Hello, you good, are not?");
        // Index 1.
        currentConversationEnglish.Add("Me hungry, switch over there, drops food. Feed me!");

        currentConversationChinese.Add("朋友！嗨，你是好还是不好？");
        currentConversationChinese.Add("我饿了，开关在那，会掉食物。喂我！");

        currentConversationFrench.Add("Ami ! Salut, vous bien, n'êtes pas ?");
        currentConversationFrench.Add("Moi affamé, passez là-bas, de la nourriture par terre. Nourrissez-moi !");

        currentConversationGerman.Add("Freund! Hallo, du geht gut, nicht?");
        currentConversationGerman.Add("Ich hungrig, Schalter dort gibt Essen. Fütter mich!");

        currentConversationRussian.Add("Друг! Здравствуй, с тобой все хорошо или нет?");
        currentConversationRussian.Add("Я голоден, переключатель там, он выдает пищу. Покорми меня!");

        currentConversationSpanish.Add("¡Amigo! Hola, tú bien. ¿no?");
        currentConversationSpanish.Add("Yo hambre, interruptor ahí, comida cae. ¡Dame comida!");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelGluttonyPart2()
    {
        //0
        currentConversationEnglish.Add("Mhmm, thank you, me much grateful!");

        currentConversationChinese.Add("嗯，谢谢你，非常感谢！");

        currentConversationFrench.Add("Mhmm, je vous remercie, moi beaucoup reconnaissant !");

        currentConversationGerman.Add("Mhmmm, danke, ich viel dankbar!");

        currentConversationRussian.Add("Mмм, огромное спасибо!");

        currentConversationSpanish.Add("¡Mmmm, gracias, yo muy agradecido!");
    }

    /// <summary>
    /// One line per language. The three HotelGluttony talks hold 2, 1 and 1 lines, so appending
    /// them in sequence without clearing would put this line at index 3.
    /// </summary>
    public static void Level3_HotelGluttonyPart3()
    {
        //0
        currentConversationEnglish.Add("Fine, honestly, I can actually talk normally but people give me more food when I talk like that.");

        currentConversationChinese.Add("好吧，说实话，我可以正常说话，但是我那样说话的时候，大家会给我更多食物。");

        currentConversationFrench.Add("Bon, honnêtement, je peux réellement parler normalement, mais les gens me donnent plus de nourriture quand je parle comme ça.");

        currentConversationGerman.Add("Gut, ich gebe zu, dass ich auch normal sprechen kann, aber die Leute geben mir mehr essen, wenn ich so rede.");

        currentConversationRussian.Add("Хорошо, если честно, я могу на самом деле говорить нормально, но люди дают мне больше пищи, когда я говорю таким образом.");

        currentConversationSpanish.Add("De acuerdo, sinceramente, puedo hablar con normalidad, pero la gente me da más comida si hablo de esa forma.");
    }

    /// <summary>
    /// Three lines per language, at indexes 0 to 2 on empty lists.
    /// </summary>
    public static void Level3_HotelEnvyPart1()
    {
        //0
        currentConversationEnglish.Add("Oh, hey Elin.");
        // Index 1.
        currentConversationEnglish.Add("I'm just looking at my empty room, it will never be as good as the others.");
        // Index 2, the last line.
        currentConversationEnglish.Add("What do you think? Can it be as good as the rest of them?");

        currentConversationChinese.Add("噢，你好，Elin。");
        currentConversationChinese.Add("我正在看我的空屋子，它永远不会和其他屋子一样漂亮。");
        currentConversationChinese.Add("你认为呢？它能和其他屋子一样漂亮吗？");

        currentConversationFrench.Add("Oh, salut Elin.");
        currentConversationFrench.Add("Je regarde juste ma chambre vide, elle ne sera jamais aussi bonne que les autres.");
        currentConversationFrench.Add("Que pensez-vous ? Peut-elle être aussi bonne que les autres ?");

        currentConversationGerman.Add("Oh, hey Elin.");
        currentConversationGerman.Add("Ich sehe mir nur mein leeres Zimmer an. Es wird niemals so schön wie die anderen sein.");
        currentConversationGerman.Add("Was denkst du? Kann es so schön wie die Anderen werden?");

        currentConversationRussian.Add("О, привет, Элин.");
        currentConversationRussian.Add("Я просто смотрю на мою пустую комнату, она никогда не будет такой же хорошей, как другие комнаты.");
        currentConversationRussian.Add("Как ты думаешь? Может ли она быть такой же хорошей, как и остальные комнаты?");

        currentConversationSpanish.Add("Oh, hola Elin.");
        currentConversationSpanish.Add("Estoy observando mi habitación vacía, nunca será tan buena como las otras.");
        currentConversationSpanish.Add("¿Qué piensas? ¿Podría ser tan buena como las demás?");
    }

    /// <summary>
    /// Three lines per language, at indexes 0 to 2 on empty lists.
    /// </summary>
    public static void Level3_HotelEnvyPart2()
    {
        //0 
        currentConversationEnglish.Add("You know what? You’re right!");
        // Index 1.
        currentConversationEnglish.Add("With a little bit of work and willpower, I can make the best room ever.");
        // Index 2, the last entry.
        currentConversationEnglish.Add("Thanks, friend.");

        currentConversationChinese.Add("你知道什么？你是对的！");
        currentConversationChinese.Add("加一点努力和毅力，我能造出最好的屋子。");
        currentConversationChinese.Add("谢谢你，朋友。");

        currentConversationFrench.Add("Vous savez quoi ? Vous avez raison !");
        currentConversationFrench.Add("Avec un peu de travail et de volonté, je peux faire la meilleure chambre jamais.");
        currentConversationFrench.Add("Merci mon ami.");

        currentConversationGerman.Add("Weißt du was? Du hast Recht!");
        currentConversationGerman.Add("Mit ein bisschen Arbeit und Willenskraft kann ich das beste aller Zimmer gestalten.");
        currentConversationGerman.Add("Danke, mein Freund.");

        currentConversationRussian.Add("Знаешь что? Ты прав!");
        currentConversationRussian.Add("Немного работы и силы воли, я смогу сделать самую лучшую комнату.");
        currentConversationRussian.Add("Спасибо, друг.");

        currentConversationSpanish.Add("¿Sabes qué? ¡Tienes razón!");
        currentConversationSpanish.Add("Con un poco de esfuerzo y voluntad puedo hacer la mejor habitación que jamás haya existido.");
        currentConversationSpanish.Add("Gracias, amigo.");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelEnvyPart3()
    {
        //0
        currentConversationEnglish.Add("You're probably right... Thanks anyway.");

        currentConversationChinese.Add("你可能是对的...还是谢谢你。");

        currentConversationFrench.Add("Vous avez probablement raison...Merci quand même.");

        currentConversationGerman.Add("Du hast wahrscheinlich Recht ... Trotzdem danke.");

        currentConversationRussian.Add("Ты, наверное, прав... Спасибо в любом случае.");

        currentConversationSpanish.Add("Probablemente tengas razón... gracias igualmente.");
    }

    /// <summary>
    /// Five lines per language, at indexes 0 to 4 on empty lists.
    /// </summary>
    public static void Level3_HotelEnvyLastTalk()
    {
        //0
        currentConversationEnglish.Add("Wait! I need to tell you something, listen, please.");
        // Index 1.
        currentConversationEnglish.Add("Elin, no one said anything so nice to me, ever.");
        currentConversationEnglish.Add("Look, I shouldn’t be saying this, but be careful, this place is not what it seems. Don’t believe the others.");
        currentConversationEnglish.Add("This world is crumbling, you need to hurry, we are approaching the final moments.");
        // Index 4, the last line; an index of 5 throws.
        currentConversationEnglish.Add("Please hurry, save your friend, and rid this world of the plague that haunts it. I believe in you, friend.");

        // Chinese index 0 of five.
        currentConversationChinese.Add("请等待！我需要告诉你一些事情，请听好。");
        currentConversationChinese.Add("Elin,没有人跟我说过这么好的事情，从来没有。");
        currentConversationChinese.Add("看，我不会说这这些，不过你要小心一点，这个地方不像他看起来的那样。不要相信别人的话。");
        currentConversationChinese.Add("这个世界正在崩塌，你得快点，最后的时刻就要到了。");
        currentConversationChinese.Add("请快点儿，解救你的朋友，让世界摆脱这个难缠的瘟疫。朋友，我相信你。");

        currentConversationFrench.Add("Attendez ! Je dois vous dire quelque chose. Je vous en prie, écoutez.");
        currentConversationFrench.Add("Elin, personne ne m’a jamais rien dit d’aussi gentil.");
        currentConversationFrench.Add("Écoutez, je ne devrais pas vous le dire, mais prenez garde, ce lieu n’est pas ce qu’il semble être. Ne vous fiez pas aux autres.");
        currentConversationFrench.Add("Ce monde tombe en ruines. Vous devez faire vite, nous approchons des ultimes instants.");
        currentConversationFrench.Add("Faites vite, s’il vous plaît. Sauvez mon ami et débarrassez ce monde du fléau qui le hante. J’ai foi en vous, l’ami.");

        currentConversationGerman.Add("Warte! Ich muss dir etwas mitteilen, höre bitte zu.");
        currentConversationGerman.Add("Elin, noch nie hat jemand mir etwas so Schönes gesagt.");
        currentConversationGerman.Add("Schau, ich sollte das nicht sagen, aber sei vorsichtig. Dieser Ort ist nicht so, wie es scheint. Glaube nicht den anderen.");
        currentConversationGerman.Add("Diese Welt zerbröckelt. Du musst dich beeilen, wir nähern uns den letzten Momenten.");
        currentConversationGerman.Add("Bitte beeile dich, rette deinen Freund und befreie diese Welt von der Plage, von der sie befallen ist. Ich glaube an dich, mein Freund.");

        currentConversationRussian.Add("Подожди! Я должен сказать тебе кое-что. Послушай меня, пожалуйста.");
        currentConversationRussian.Add("Элин, никто не говорил такие прекрасные слова в мою сторону, никогда.");
        currentConversationRussian.Add("Слушай, я не должен говорить это, но будь осторожна, это место не то, чем кажется. Не верь другим.");
        currentConversationRussian.Add("Этот мир рушится, тебе нужно спешить, мы приближаемся к концу.");
        currentConversationRussian.Add("Пожалуйста, поспеши, спаси своего друга, и избавь этот мир от чумы, которая преследует его. Я верю в тебя, друг.");

        currentConversationSpanish.Add("¡Espera! Tengo que decirte algo, escucha, por favor.");
        currentConversationSpanish.Add("Elin, nadie me dijo nada tan bonito, nunca.");
        currentConversationSpanish.Add("Mira, no debería estar diciendo ésto, pero ten cuidado, ésto no es lo que parece. No creas a nadie.");
        currentConversationSpanish.Add("El mundo se está derrumbando, debes darte prisa, se acerca el momento final.");
        currentConversationSpanish.Add("Por favor date prisa, salva a tu amigo, y libera este mundo de la plagra que lo asola. Creo en ti, amigo.");
    }

    /// <summary>
    /// Five lines per language, at indexes 0 to 4 on empty lists.
    /// </summary>
    public static void Level3_HotelPridePart1()
    {
        //0
        currentConversationEnglish.Add("Welcome Elin, I've been expecting you. The others must have told you about me.");
        // Index 1.
        currentConversationEnglish.Add("I've been wanting to meet you ever since you stepped foot here.");
        currentConversationEnglish.Add("I've heard all about your so called achievements. You're not as weak as I thought.");
        currentConversationEnglish.Add("I just want to talk, actually, I have a few questions for you, and I want you to answer honestly.");
        // Index 4, the last line of this talk.
        currentConversationEnglish.Add("Alright, honestly, do you think you are stronger than everyone here?");


        // Chinese index 0 of five.
        currentConversationChinese.Add("欢迎Elin，我一直在等你。其他人一定和你说起过我。");
        currentConversationChinese.Add("自从你踏进旅馆那一刻起，我就一直想见你。");
        currentConversationChinese.Add("你那些所谓的成就我都听说过。我没有我想象的那么弱。");
        currentConversationChinese.Add("我想说，实际上，我有几个问题想问你，我想你诚实的回答。");
        currentConversationChinese.Add("好吧，诚实的说，难道没有觉得自己比这里的任何人都强？");

        currentConversationFrench.Add("Bienvenue Elin, je vous attendais. Les autres doivent vous avoir parlé de moi.");
        currentConversationFrench.Add("Je voulais vous rencontrer depuis que vous avez mis les pieds ici.");
        currentConversationFrench.Add("J'ai tout entendu au sujet de vos soi-disant réalisations. Vous n'êtes pas aussi faible que je pensais.");
        currentConversationFrench.Add("J'aimerais simplement parler, en fait, j'ai quelques questions à vous poser et je veux que vous répondiez honnêtement.");
        currentConversationFrench.Add("Bon, honnêtement, vous ne pensez pas que vous êtes plus fort que tout le monde ici ?");

        currentConversationGerman.Add("Willkommen Elin, ich habe dich erwartet. Die anderen haben bestimmt von mir erzählt.");
        currentConversationGerman.Add("Ich habe auf dich gewartet, seitdem du hier aufgetaucht bist.");
        currentConversationGerman.Add("Ich habe alles über deine sogenannten Erfolge gehört. Du bist nicht so schwach, wie ich dachte.");
        currentConversationGerman.Add("Ich möchte wirklich nur mit dir sprechen. Ich habe ein paar Fragen an dich und ich will, dass du sie ehrlich beantwortest.");
        currentConversationGerman.Add("Also wirklich, glaubst du nicht, dass du stärker als alle hier bist?");

        currentConversationRussian.Add("Добро пожаловать, Элин, я ожидал тебя. Остальные должны были рассказать тебе обо мне.");
        currentConversationRussian.Add("Я давно хотел встретиться с тобой, с тех пор, как твоя нога ступила здесь впервые.");
        currentConversationRussian.Add("Я слышал все о твоих так называемых достижениях. Ты не так слаба, как я думал.");
        currentConversationRussian.Add("Я просто хочу поговорить, на самом деле, у меня есть несколько вопросов к тебе, и я хочу, чтобы ты отвечал честно.");
        currentConversationRussian.Add("Хорошо, честно, ты же не думаешь, что ты сильнее, чем остальные здесь?");

        currentConversationSpanish.Add("Bienvenida Elin, te estaba esperando. Los otros deben haberte hablado de mí.");
        currentConversationSpanish.Add("Llevo esperando a conocerte desde que pusiste un pie aquí.");
        currentConversationSpanish.Add("Estoy al corriente de todos tus 'logros'. No eres tan débil como pensaba.");
        currentConversationSpanish.Add("Sólo quiero hablar, tengo unas preguntas para ti y me gustaría conocer tu respuesta.");
        currentConversationSpanish.Add("En serio, sé sincero, ¿no crees que eres la persona más fuerte aquí?");
    }

    /// <summary>
    /// Three lines per language, at indexes 0 to 2 on empty lists.
    /// </summary>
    public static void Level3_HotelPridePart2()
    {
        //0
        currentConversationEnglish.Add("Interesting, next question.");
        // Index 1.
        currentConversationEnglish.Add("You've outsmarted all of the traps set in place by the one who came before, beaten everything thrown at you.");
        // Index 2, the last entry.
        currentConversationEnglish.Add("Don't you think you are more clever than your friend whom you are trying to save?");

        currentConversationChinese.Add("很有趣，下一个问题");
        currentConversationChinese.Add("你用头脑打败了在你之前来过的人设置的所有圈套，击退了向你投掷的所有东西。");
        currentConversationChinese.Add("你不觉得你比你努力解救的人更聪明吗？");

        currentConversationFrench.Add("Intéressant, question suivante.");
        currentConversationFrench.Add("Vous vous êtes montré plus malin que tous ceux qui ont posé ces pièges avant vous, vous avez triomphé de tout ce qui a été mis en travers de votre chemin.");
        currentConversationFrench.Add("Ne pensez-vous pas que vous êtes plus intelligent que les amis que vous essayez de sauver ?");

        currentConversationGerman.Add("Interessant, nächste Frage.");
        currentConversationGerman.Add("Du hast alle Fallen, die von der vorher hier gewesenen Person aufgestellt wurden, überlistet und alles, was dir entgegengeworfen wurde, abgewehrt.");
        currentConversationGerman.Add("Glaubst du nicht, dass du schlauer bist als dein Freund, den du retten möchtest?");

        currentConversationRussian.Add("Интересно, следующий вопрос.");
        currentConversationRussian.Add("Ты перехитрила все ловушки, расставленные тем, кто был здесь ранее. К тому же ты еще и увернулась от всего, что было брошено в твою сторону.");
        currentConversationRussian.Add("Разве ты не думаешь, что ты умнее своего друга, которого ты пытаешься спасти?");

        currentConversationSpanish.Add("Interesante, siguiente pregunta.");
        currentConversationSpanish.Add("Has superado todas las trampas colocadas por aquel que vino antes, has podido con todo lo que te hemos arrojado.");
        currentConversationSpanish.Add("¿No crees que eres más inteligente que el amigo al que intentas salvar?");
    }

    /// <summary>
    /// Two lines per language, at indexes 0 and 1 on empty lists.
    /// </summary>
    public static void Level3_HotelPridePart3()
    {
        //0
        currentConversationEnglish.Add("Hmph, okay.");
        // Index 1, the last line.
        currentConversationEnglish.Add("Don't you think you deserve this world and all of it's riches after all you have been through?");

        currentConversationChinese.Add("嗯，好。");
        currentConversationChinese.Add("经历过这么多，难道你没有想过你应该得到这个世界和其中的全部财富？");

        currentConversationFrench.Add("Hmph, d'accord.");
        currentConversationFrench.Add("Vous ne pensez pas que vous méritez ce monde et toutes ses richesses, après tout ce que vous avez vécu ?");

        currentConversationGerman.Add("Hm, okay.");
        currentConversationGerman.Add("Glaubst du nicht, dass du diese Welt und alle ihre Reichtümer verdienst, nach all dem, was du durchgemacht hast?");

        currentConversationRussian.Add("Hmm, okay.");
        currentConversationRussian.Add("Разве ты не думаешь, что заслуживаешь этот мир и все его богатства после всего, через что ты прошла?");

        currentConversationSpanish.Add("Hmm, okay.");
        currentConversationSpanish.Add("¿No crees que te mereces este mundo y todas tus riquezas después de todo lo que has pasado?");
    }

    /// <summary>
    /// One line per language; only index 0 is valid on empty lists.
    /// </summary>
    public static void Level3_HotelPridePart4()
    {
        //0
        currentConversationEnglish.Add("Alright.");

        currentConversationChinese.Add("好吧。");

        currentConversationFrench.Add("D'accord.");

        currentConversationGerman.Add("Okay.");

        currentConversationRussian.Add("Хорошо.");

        currentConversationSpanish.Add("De acuerdo.");
    }

    /// <summary>
    /// Appends twenty-four lines, indexes 0–23.
    /// </summary>
    public static void Level3_HotelPridePart5()
    {
        //0
        currentConversationEnglish.Add("Ha-ha-ha-ha...");
        // Index 1. The other five languages below also add twenty-four entries, so any index from
        // 0 to 23 is valid whichever language is selected.
        currentConversationEnglish.Add("You thought you were so pure.");
        currentConversationEnglish.Add("You’ve succumbed to the sins of the world. The final test.");
        currentConversationEnglish.Add("You’re just as dirty and corrupted as the rest of us, you will never save your friend.");
        currentConversationEnglish.Add("Do you even know what’s going on?");
        currentConversationEnglish.Add("Have you even thought about it or have you just mindlessly listened to the orders everyone spat at you?");
        // Index 6. The same English sentence is also added by Level3_HotelPridePart6, where it
        // sits at index 2, so the index driving each talk has to match the talk that is actually
        // loaded.
        currentConversationEnglish.Add("Well, why don’t I tell you where you are. Welcome to… Your soul.");
        currentConversationEnglish.Add("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
        currentConversationEnglish.Add("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
        currentConversationEnglish.Add("You are something that was thought to be lost, you are purity, you are his childhood.");
        currentConversationEnglish.Add("Has that idea even come to you? Ever?");
        currentConversationEnglish.Add("That big dark creature? It is a creation of your friend’s, one that was taking over.");
        currentConversationEnglish.Add("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
        currentConversationEnglish.Add("What do you think will happen now that none of that exists?");
        currentConversationEnglish.Add("This world is unbalanced now, and it will crumble along with all of us in it.");
        // Index 15. Level3_HotelPridePart6 adds this same English sentence at index 9.
        currentConversationEnglish.Add("My name is pride, and on the floors below me are my children, for we are the deadly sins.");
        currentConversationEnglish.Add("You have succumbed to us. And thus you have failed by default.");
        currentConversationEnglish.Add("You are not pure enough to save your friend. And you never will be.");
        currentConversationEnglish.Add("I’ll give you an option, on the left, is a fire that you created kept by your friend in hope you’d return one day.");
        currentConversationEnglish.Add("It is also the only thing that can destroy you. I ask of you to jump into it, sacrifice yourself and restore balance to the world.");
        currentConversationEnglish.Add("But this also means your journey ends there.");
        currentConversationEnglish.Add("And on the right, a ship that will guide you to your friend. But, once you step foot on the ground, the world will begin to shatter.");
        currentConversationEnglish.Add("If you can’t do it, as the tests have shown, your friend will finally become Soulless until his own demise.");
        // Index 23, the last valid index for this talk on empty lists.
        currentConversationEnglish.Add("Choose now, Elin.");

        // Chinese index 0 of twenty-four.
        currentConversationChinese.Add("哈哈哈哈...");
        currentConversationChinese.Add("你认为自己真纯洁。");
        currentConversationChinese.Add("你已经屈服于这个世界的罪恶。最后的测试。");
        currentConversationChinese.Add("你和我们其他人一样肮脏、堕落，你永远不会去救自己的朋友。");
        currentConversationChinese.Add("你知道会怎么样吗？");
        currentConversationChinese.Add("你有没有想过，或者你是否曾经无心的听从过大家随意对你下的命令？");
        currentConversationChinese.Add("好吧，我为什么不告诉你这是哪里呢。欢迎来到...你的灵魂。");
        currentConversationChinese.Add("严格上说，是你朋友的灵魂，但是你在其中占了一大部分。迷失的灵魂。");
        currentConversationChinese.Add("为什么你是这个世界上唯一一个带着温暖和希望成长的生物，你想过吗？");
        currentConversationChinese.Add("你就是那个大家都认为自己已经遗失的东西，你就是纯洁，你就是他的童年。");
        currentConversationChinese.Add("你有没有过这样的想法？曾经有过吗？");
        currentConversationChinese.Add("那个巨大的黑怪兽？它是你朋友的作品，它控制了你的朋友。");
        currentConversationChinese.Add("它就是他的黑暗，它是你的对立面，也与一生引导你的希望之光截然相反。");
        currentConversationChinese.Add("如果这些都不存在，你觉得会发生什么？");
        currentConversationChinese.Add("这个世界就会不平衡，就会崩溃，埋葬我们所有人。");
        currentConversationChinese.Add("我的名字是傲慢，在我下面的地板上的是我的孩子，因为我们是致命的罪恶。");
        currentConversationChinese.Add("你已屈服于我们。因此你注定要失败。");
        currentConversationChinese.Add("你不够纯洁，救不了你的朋友。你永远不行。");
        currentConversationChinese.Add("我会给你一个选项，左边是你升起的一堆火，你的朋友一直在照看着它，希望你有一天能回来。");
        currentConversationChinese.Add("它也是唯一能摧毁你的东西。我让你跳进火中，牺牲自己来恢复世界的平衡。");
        currentConversationChinese.Add("但是这也意味着你的旅途在此结束。");
        currentConversationChinese.Add("而右边是一艘船，它会载着你驶向你的朋友。但是，一旦你踏上陆地，整个世界就会化为灰烬。");
        currentConversationChinese.Add("如果你无法完成，就像在测试中看到的那样，你的朋友就失去灵魂，直至死亡。。");
        currentConversationChinese.Add("现在选择吧，Elin。。");

        currentConversationFrench.Add("Ha-ha-ha-ha…");
        currentConversationFrench.Add("Vous pensiez que vous étiez si pur.");
        currentConversationFrench.Add("Vous avez succombé aux péchés du monde. Le test final.");
        currentConversationFrench.Add("Vous êtes tout aussi sale et corrompu que le reste d'entre nous, vous n'allez jamais sauver votre ami.");
        currentConversationFrench.Add("Savez-vous même ce qui se passe ?");
        currentConversationFrench.Add("Avez-vous même pensé à ce sujet ou vous avez juste écouté stupidement les ordres que tout le monde crachait sur vous ?");
        currentConversationFrench.Add("Eh bien, pourquoi je vous dis pas où vous êtes. Bienvenue à ... Votre âme.");
        currentConversationFrench.Add("Eh bien, votre ami techniquement, mais vous en êtes une grande partie. Un perdu dans tout ça.");
        currentConversationFrench.Add("Que pensez-vous, pourquoi est-ce que vous êtes la seule créature dans ce monde qui brille encore avec la chaleur et de l'espoir ?");
        currentConversationFrench.Add("Vous êtes quelque chose qui a été pensée pour être perdue, vous êtes la pureté, vous êtes son enfance.");
        currentConversationFrench.Add("Est-ce que vous avez pensé à ça ? Déjà ?");
        currentConversationFrench.Add("Cette grande et sombre créature ? C'est une création de votre ami, celle qui a été reprise.");
        currentConversationFrench.Add("Il était son obscurité, il était exactement le contraire de vous et la lumière de l'espoir qui vous a guidé jusqu'à la mort.");
        currentConversationFrench.Add("Que pensez-vous va se passer maintenant que rien de ça n'existe ?");
        currentConversationFrench.Add("Ce monde est déséquilibré maintenant et il croulera avec nous à l'interieur.");
        currentConversationFrench.Add("Mon nom est Pride et ce sont mes enfants sur les étages en dessous de moi , car nous sommes les péchés mortels.");
        currentConversationFrench.Add("Vous avez succombé à nous. Et ainsi vous avez échoué par défaut.");
        currentConversationFrench.Add("Vous n'êtes pas assez pur pour sauver votre ami. Et vous ne le serez jamais.");
        currentConversationFrench.Add("Je vais vous donner une option, sur la gauche, c'est un feu que vous avez créé gardé par votre ami dans l'espoir que vous reviendrez un jour.");
        currentConversationFrench.Add("C'est également la seule chose qui peut vous détruire. Je vous demande de sauter dedans, vous sacrifier et de rétablir l'équilibre du monde.");
        currentConversationFrench.Add("Mais cela signifie aussi que votre voyage s'arrête là.");
        currentConversationFrench.Add("Et sur la droite, un navire qui vous guidera à votre ami. Mais, une fois que vous mettrez les pieds sur le sol, le monde va commencer à éclater.");
        currentConversationFrench.Add("Si vous ne pouvez pas le faire, comme montré par les tests, votre ami va enfin devenir sans âme jusqu'à sa propre mort.");
        currentConversationFrench.Add("Choisissez maintenant, Elin.");

        currentConversationGerman.Add("Ha-ha-ha-ha ...");
        currentConversationGerman.Add("Du dachtest, du seist so rein.");
        currentConversationGerman.Add("Du bist den Sünden dieser Welt erlegen. Die letzte Prüfung.");
        currentConversationGerman.Add("Du bist so schmutzig und korrumpiert wie der Rest von uns. Du wirst deinen Freund niemals retten.");
        currentConversationGerman.Add("Weißt du überhaupt, was vor sich geht?");
        currentConversationGerman.Add("Hast du überhaupt darüber nachgedacht oder hast du nur geistesabwesend den Befehlen gefolgt, die andere entgegengespien haben?");
        currentConversationGerman.Add("Gut, warum erkläre ich dir nicht, wo wir hier sind. Willkommen in... Deiner Seele.");
        currentConversationGerman.Add("Also, technisch gesehen, die deines Freundes, aber du machst einen großen Teil davon aus. Einen verlorenen noch dazu.");
        currentConversationGerman.Add("Was denkst du, warum bist du das einzige Wesen in dieser Welt, das immer noch vor Wärme und Hoffnung glüht.");
        currentConversationGerman.Add("Du bist jemand, der verloren geglaubt war. Du bist die Reinheit selbst, du bist seine Kindheit.");
        currentConversationGerman.Add("Bist du denn je auf diese Idee gekommen? Jemals?");
        currentConversationGerman.Add("Diese große, dunkle Kreatur? Sie ist eine Schöpfung deines Freundes, eine, die die Macht übernommen hat.");
        currentConversationGerman.Add("Sie war seine Dunkelheit. Er war das genaue Gegenteil von dir und das Licht der Hoffnung, das dich bis zum Tod geleitet hat.");
        currentConversationGerman.Add("Was denkst du, wird nun geschehen, nun da nichts mehr davon existiert?");
        currentConversationGerman.Add("Diese Welt ist jetzt aus dem Gleichgewicht gekommen und sie wird zusammen mit uns allen niedergehen.");
        currentConversationGerman.Add("Mein Name ist Stolz und die Stockwerke weiter unten sind meine Kinder, denn wir sind die Todsünden.");
        currentConversationGerman.Add("Du bist uns erlegen. Und somit hast du von vornherein versagt.");
        currentConversationGerman.Add("Du bist nicht rein genug, um deinen Freund zu retten. Und du wirst es niemals sein.");
        currentConversationGerman.Add("Ich gebe dir die Wahl. Auf der linken Seite ist ein Feuer, das du entfacht hast und das von deinem Freund geschürt wird, in der Hoffnung, dass du eines Tages zurückkehrst.");
        currentConversationGerman.Add("Es ist auch das einzige, was dich zerstören kann. Ich bitte dich darum, hineinzupringen, dich zu opfern und das Gleichgewicht in der Welt wiederherzustellen.");
        currentConversationGerman.Add("Dies bedeutet auch, dass deine Reise hier endet.");
        currentConversationGerman.Add("Und auf der rechten Seite ein Schiff, dass dich zu deinem Freund leiten wird. Aber sobald du einen Fuß aufs Land setzt, wird die Zerstörung der Welt einsetzen.");
        currentConversationGerman.Add("Falls du dazu nicht in der Lage bist, wie diese Prüfungen gezeigt haben, wird dein Freund schlußendlich Seelenlos bis zu seinem eigenen Ableben.");
        currentConversationGerman.Add("Triff nun eine Wahl, Elin. ");

        currentConversationRussian.Add("Ха-ха-ха-ха...");
        currentConversationRussian.Add("Ты думала, что ты была настолько чистой.");
        currentConversationRussian.Add("Ты поддалась грехам мира. Последний тест.");
        currentConversationRussian.Add("Ты такая же грязная и испорченная, как и все мы, ты никогда не спасешь своего друга.");
        currentConversationRussian.Add("Ты даже знаешь, что происходит?");
        currentConversationRussian.Add("Ты подумала об этом, или просто бездумно последовала всем приказам, которые были брошены в твою сторону?");
        currentConversationRussian.Add("Ну, почему бы мне не сказать тебе, где ты находишься. Добро пожаловать... Твоя душа.");
        currentConversationRussian.Add("Ну, в принципе она твоего друга, но ты являешься большой частью всего. Потерянная в этом.");
        currentConversationRussian.Add("Как ты думаешь, почему вы единственное существо в этом мире, которое до сих пор пылает теплотой и надеждой?");
        currentConversationRussian.Add("Ты — что-то, что мы считали было потерянным, ты —  чистота, ты — его детство.");
        currentConversationRussian.Add("Эта идея когда-либо приходила к тебе? Когда-либо?");
        currentConversationRussian.Add("Это большое темное существо? Это создание твоего друга, который пытался взять верх.");
        currentConversationRussian.Add("Он был его темной стороной, он был прямой противоположностью тебя и луча надежды, направляющего тебя к самой смерти.");
        currentConversationRussian.Add("Как ты думаешь, что произойдет теперь, когда ничего из этого не существует?");
        currentConversationRussian.Add("Этот мир несбалансирован, и он будет рассыпаться вместе со всеми нами в этом мире.");
        currentConversationRussian.Add("Мое имя Гордость, а ниже меня мои дети, потому что мы — смертные грехи.");
        currentConversationRussian.Add("Ты поддалась нам. И, таким образом, ты потерпела неудачу по умолчанию.");
        currentConversationRussian.Add("Ты не достаточно чиста, чтобы спасти своего друга. И ты никогда такой не станешь.");
        currentConversationRussian.Add("Я предоставлю свое мнения, огонь слева, который ты создала для хранения твоим другом с надеждой, что ты вернешься обратно в один прекрасный день.");
        currentConversationRussian.Add("Это единственное, что может уничтожить тебя. Я прошу тебя прыгнуть туда, пожертвовать собой и восстановить равновесие в мире.");
        currentConversationRussian.Add("Но это также означает, что твое путешествие подойдет к концу.");
        currentConversationRussian.Add("А справа корабль, который направит тебя к твоему другу. Но как только ты ступишь на землю, мир начнет разрушаться.");
        currentConversationRussian.Add("Если ты не можешь сделать это, как показали тесты, твой друг наконец станет Бездушным до его собственной гибели.");
        currentConversationRussian.Add("Выбери сейчас, Элин.");

        currentConversationSpanish.Add("Ja ja ja ja...");
        currentConversationSpanish.Add("Pensabas que eran tan puro.");
        currentConversationSpanish.Add("Has sucumbido ante los pecados del mundo. La prueba final.");
        currentConversationSpanish.Add("Eres tan sucio y corrupto como el resto de nosotros, jamás salvarás a tu amigo.");
        currentConversationSpanish.Add("¿No sabes lo que está ocurriendo?");
        currentConversationSpanish.Add("¿Has parado a pensar en ello o simplemente aceptabas como un idiota las ordenes que todos te escupían?");
        currentConversationSpanish.Add("Bueno, te diré dónde estás. Bienvenido a... tu alma.");
        currentConversationSpanish.Add("Bueno, técnicamente es la de tu amigo, pero eres una gran parte de ella. ");
        currentConversationSpanish.Add("¿por qué crees que eres la única criatura del mundo que aún brilla con calidez y esperanza?");
        currentConversationSpanish.Add("Eres algo que se creía perdido, eres pureza, eres su infancia.");
        currentConversationSpanish.Add("¿Alguna vez has pensado en ello?");
        currentConversationSpanish.Add("¿Esa criatura grande y oscura? Es una creación de tu amigo, una que estaba haciéndose con el control.");
        currentConversationSpanish.Add("Era su oscuridad, justamente lo opuesto a ti y la luz de esperanza que te ha guiado a la muerte.");
        currentConversationSpanish.Add("¿Qué crees que pasará ahora que nada de eso existe?");
        currentConversationSpanish.Add("El mundo ha perdido su equilibrio, y se derrumbará arrastrándonos a todos.");
        currentConversationSpanish.Add("Mi nombre es orgullo, y en los pisos inferiores están mis hijos, somos los pecados mortales.");
        currentConversationSpanish.Add("Has sucumbido ante nosotros. Y por eso has fallado.");
        currentConversationSpanish.Add("No eres suficientemente puro como para salvar a tu amigo. Y jamás lo serás.");
        currentConversationSpanish.Add("Te daré una opción, a la izquierda hay un fuego creado por ti y mantenido por tu amigo con la esperanza de tu retorno.");
        currentConversationSpanish.Add("También es lo único que puede destruirte. Te pido que saltes dentro de él, te sacrifiques y restablezcas el equilibrio del mundo.");
        currentConversationSpanish.Add("Pero esto también significa que tu viaje termina ahí.");
        currentConversationSpanish.Add("Y a la derecha, un barco que te llevará con tu amigo. Pero en cuanto pongas un pie en tierra, el mundo sedestruirá.");
        currentConversationSpanish.Add("Si no puedes hacerlo, como han mostrado las pruebas, tu amigo perderá su alma hasta que muera.");
        currentConversationSpanish.Add("Elige ahora, Elin.");
    }

    /// <summary>
    /// Appends thirteen English lines, indexes 0–12.
    /// </summary>
    public static void Level3_HotelPridePart6()
    {
        //0
        currentConversationEnglish.Add("Congratulations, Elin.You've outsmarted even me.");
        // Index 1. The other five languages below also add thirteen entries each, so indexes 0 to
        // 12 are valid in any language.
        currentConversationEnglish.Add("I'll assume you want to know what is going on.");
        // Index 2, the same English text as index 6 of Level3_HotelPridePart5. The shared lines
        // sit six slots earlier here because this talk has fewer lines before them.
        currentConversationEnglish.Add("Well, why don’t I tell you where you are. Welcome to… Your soul.");
        currentConversationEnglish.Add("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
        currentConversationEnglish.Add("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
        currentConversationEnglish.Add("You are something that was thought to be lost, you are purity, you are his childhood.");
        // Index 6. It begins like index 10 of Level3_HotelPridePart5 but carries an extra
        // question, so the two talks are not entry-for-entry copies even where they run in
        // parallel.
        currentConversationEnglish.Add("Has that idea even come to you? That this is something more than just a hero's journey?");
        currentConversationEnglish.Add("That big dark creature? It is a creation of your friend’s, one that was taking over.");
        currentConversationEnglish.Add("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
        // Index 9, the same English text as index 15 of Level3_HotelPridePart5.
        currentConversationEnglish.Add("My name is pride, and on the floors below me are my children, for we are the deadly sins.");
        currentConversationEnglish.Add("We've tried to trick you at every turn, but you do indeed seem pure enough.");
        currentConversationEnglish.Add("Proceed to the right, and whatever you do, do not jump into that fire. It will destroy you.");
        // Index 12, the last line. With only this talk loaded, noOrdinaryTextIndex 13 would throw
        // ArgumentOutOfRangeException.
        currentConversationEnglish.Add("Hurry, Elin. You might just actually be able to save your friend, or at least we all hope so.");

        // Chinese index 0 of thirteen.
        currentConversationChinese.Add("恭喜你，Elin。你已经比我还要睿智。");
        currentConversationChinese.Add("我想你希望知道会发生什么。");
        currentConversationChinese.Add("好吧，我为什么不告诉你这是哪里呢。欢迎来到...你的灵魂。");
        currentConversationChinese.Add("严格上说，是你朋友的灵魂，但是你在其中占了一大部分。迷失的灵魂。");
        currentConversationChinese.Add("为什么你是这个世界上唯一一个带着温暖和希望成长的生物，你想过吗？");
        currentConversationChinese.Add("你就是那个大家都认为自己已经遗失的东西，你就是纯洁，你就是他的童年。");
        currentConversationChinese.Add("你有没有过这样的想法？这不仅仅是一场英雄的旅途。");
        currentConversationChinese.Add("那个巨大的黑怪兽？它是你朋友的作品，它控制了你的朋友。");
        currentConversationChinese.Add("它就是他的黑暗，它是你的对立面，也与一生引导你的希望之光截然相反。");
        currentConversationChinese.Add("我的名字是傲慢，在我下面的地板上的是我的孩子，因为我们是致命的罪恶。");
        currentConversationChinese.Add("我们在每一次转折时刻都做了些手脚，但是你似乎真的足够纯洁。");
        currentConversationChinese.Add("继续向右走，做你想做的事，但是请不要跳入火中。它会毁掉你。");
        currentConversationChinese.Add("赶快，Elin。你可能真的可以救出你的朋友，至少我们希望如此。");

        currentConversationFrench.Add("Félicitations Elin. Vous êtes plus maligne que moi-même.");
        currentConversationFrench.Add("Je suppose que vous voulez savoir ce qui se passe.");
        currentConversationFrench.Add("Eh bien, pourquoi je vous dis pas où vous êtes. Bienvenue à ... Votre âme.");
        currentConversationFrench.Add("Eh bien, votre ami techniquement, mais vous en êtes une grande partie. Un perdu dans tout ça.");
        currentConversationFrench.Add("Que pensez-vous, pourquoi est-ce que vous êtes la seule créature dans ce monde qui brille encore avec la chaleur et de l'espoir ?");
        currentConversationFrench.Add("Vous êtes quelque chose qui a été pensée pour être perdue, vous êtes la pureté, vous êtes son enfance.");
        currentConversationFrench.Add("Est-ce que vous avez pensé à ça ? Que c'est quelque chose de plus qu'un simple voyage de héros ?");
        currentConversationFrench.Add("Cette grande et sombre créature ? C'est une création de votre ami, celle qui a été reprise.");
        currentConversationFrench.Add("Il était son obscurité, il était exactement le contraire de vous et la lumière de l'espoir qui vous a guidé jusqu'à la mort.");
        currentConversationFrench.Add("Mon nom est Pride et ce sont mes enfants sur les étages en dessous de moi , car nous sommes les péchés mortels.");
        currentConversationFrench.Add("Nous avons essayé de vous tromper à chaque tour, mais vous semblez en effet être assez pur.");
        currentConversationFrench.Add("Passez à droite et quoi que vous fassiez, ne sautez pas dans ce feu. Il vous détruira.");
        currentConversationFrench.Add("Dépêchez-vous, Elin. Vous pourriez effectivement être capable de sauver votre ami, ou du moins nous l'espérons tous.");

        currentConversationGerman.Add("Glückwunsch, Elin. Du hast selbst mich ausgestrickst.");
        currentConversationGerman.Add("Ich nehme wohl an, du möchtest wissen, was los ist.");
        currentConversationGerman.Add("Gut, warum erkläre ich dir nicht, wo wir hier sind. Willkommen in... Deiner Seele.");
        currentConversationGerman.Add("Also, technisch gesehen, die deines Freundes, aber du machst einen großen Teil davon aus. Einen verlorenen noch dazu.");
        currentConversationGerman.Add("Was denkst du, warum bist du das einzige Wesen in dieser Welt, das immer noch vor Wärme und Hoffnung glüht.");
        currentConversationGerman.Add("Du bist jemand, der verloren geglaubt war. Du bist die Reinheit selbst, du bist seine Kindheit.");
        currentConversationGerman.Add("Hast du jemals daran gedacht, dass dies alles mehr als eine bloße Heldenereise ist?");
        currentConversationGerman.Add("Diese große, dunkle Kreatur? Sie ist eine Schöpfung deines Freundes, eine, die die Macht übernommen hat.");
        currentConversationGerman.Add("Sie war seine Dunkelheit. Er war das genaue Gegenteil von dir und das Licht der Hoffnung, das dich bis zum Tod geleitet hat.");
        currentConversationGerman.Add("Mein Name ist Stolz und die Stockwerke weiter unten sind meine Kinder, denn wir sind die Todsünden.");
        currentConversationGerman.Add("Wir haben versucht, dich bei jeder Gelegenheit auszutricksen, aber du scheinst tatsächlich rein genug zu sein.");
        currentConversationGerman.Add("Falls du nach rechts gehst, was auch immer du tust, springe nicht in das Feuer. Es wird dich verzehren.");
        currentConversationGerman.Add("Beeil dich, Elin. Du kannst deinen Freund vielleicht tatsächlich retten, oder so hoffen wir zumindest.");

        currentConversationRussian.Add("Поздравляем, Элин. Ты перехитрила даже меня.");
        currentConversationRussian.Add("Я предполагаю, что ты хочешь знать, что происходит.");
        currentConversationRussian.Add("Ну, почему бы мне не сказать тебе, где ты находишься. Добро пожаловать... Твоя душа.");
        currentConversationRussian.Add("Ну, в принципе она твоего друга, но ты являешься большой частью всего. Потерянная в этом.");
        currentConversationRussian.Add("Как ты думаешь, почему вы единственное существо в этом мире, которое до сих пор пылает теплотой и надеждой?");
        currentConversationRussian.Add("Ты — что-то, что мы считали было потерянным, ты —  чистота, ты — его детство.");
        currentConversationRussian.Add("Эта идея приходила к тебе в голову? Это нечто большее, чем просто путешествие героя?");
        currentConversationRussian.Add("Это большое темное существо? Это создание твоего друга, который пытался взять верх.");
        currentConversationRussian.Add("Он был его темной стороной, он был прямой противоположностью тебя и луча надежды, направляющего тебя к самой смерти.");
        currentConversationRussian.Add("Мое имя Гордость, а ниже меня мои дети, потому что мы — смертные грехи.");
        currentConversationRussian.Add("Мы пытались обмануть тебя на каждом шагу, но ты действительно оказалась достаточно безупречной.");
        currentConversationRussian.Add("Перейди вправо, и что бы ты ни делала, не прыгай в огонь. Он уничтожит тебя.");
        currentConversationRussian.Add("Поспеши, Элин. Ты можешь быть в состоянии на самом деле спасти своего друга, или, по крайней мере, мы все надеемся, что так и будет.");

        currentConversationSpanish.Add("Enhorabuena, Elin. Has sido más inteligente que yo.");
        currentConversationSpanish.Add("Supongo que quieres saber qué está pasando.");
        currentConversationSpanish.Add("Bueno, te diré dónde estás. Bienvenido a... tu alma.");
        currentConversationSpanish.Add("Bueno, técnicamente es la de tu amigo, pero eres una gran parte de ella. ");
        currentConversationSpanish.Add("¿por qué crees que eres la única criatura del mundo que aún brilla con calidez y esperanza?");
        currentConversationSpanish.Add("Eres algo que se creía perdido, eres pureza, eres su infancia.");
        currentConversationSpanish.Add("¿Alguna vez has pensado en ello? ¿que ésto es algo más que un simple viaje de un heroe?");
        currentConversationSpanish.Add("¿Esa criatura grande y oscura? Es una creación de tu amigo, una que estaba haciéndose con el control.");
        currentConversationSpanish.Add("Era su oscuridad, justamente lo opuesto a ti y la luz de esperanza que te ha guiado a la muerte.");
        currentConversationSpanish.Add("Mi nombre es orgullo, y en los pisos inferiores están mis hijos, somos los pecados mortales.");
        currentConversationSpanish.Add("Hemos intentado engañarte a cada momento, pero eres realmente puro.");
        currentConversationSpanish.Add("Ve a la derecha, y haga slo que hagas, no saltes en el fuego. Te destruirá.");
        currentConversationSpanish.Add("Date prisa Elin. Todavía podrías salvar a tu amigo, al menos eso esperamos todos.");
    }
}
