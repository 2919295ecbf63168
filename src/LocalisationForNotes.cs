/*
 * Fills a UI Text with one of five diary notes in the language stored in PlayerPrefs. Each frame,
 * Update calls ChangeLanguages, which reads the preference and dispatches to one per-language
 * method. That method only writes the private txt field, and Update then copies txt into
 * textCanvas. The note is chosen by five Inspector flags, tested in the same order in every
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalisationForNotes : MonoBehaviour
{
    /// <summary>
    /// Tick one per instance; if several are true, the lowest-numbered wins. For example, note2 and
    /// note4 both set gives note2's text.
    /// </summary>
    public bool note1, note2, note3, note4, note5;
    /// <summary>
    /// Keeps its value across frames, so with no flag set or an unknown language, the last text (or
    /// null before any was set) is written again.
    /// </summary>
    private string txt;
    /// <summary>
    /// Must be assigned in the Inspector; if left empty, Update throws each frame.
    /// </summary>
    public Text textCanvas;

    // Update is called once per frame
    void Update()
    {
        // txt must be refreshed before it is copied; in the reverse order, the Text would show the
        // previous frame's language for one frame after a switch.
        ChangeLanguages();
        textCanvas.text = txt;
    }

    void ChangeLanguages()
    {
        // Read every frame, so a newly chosen language takes effect here on the next frame; a
        // missing key means "English".
        string currentLanguage = PlayerPrefs.GetString("Language", "English");

        switch (currentLanguage)
        {
            case "English":
                ChangeToEnglish();
                break;
            case "Simplified Chinese":
                ChangeToChinese();
                break;
            case "French":
                ChangeToFrench();
                break;
            case "German":
                ChangeToGerman();
                break;
            case "Russian":
                ChangeToRussian();
                break;
            case "Spanish":
                ChangeToSpanish();
                break;
            default:
                // For an unmatched value, no ChangeTo method runs and txt keeps its old contents.
                print("Problem with language selection");
                break;
        }
    }

    /// <summary>
    /// Each branch stores a whole note; a "\n\n" inside it leaves a blank line between paragraphs
    /// in the Text.
    /// </summary>
    void ChangeToEnglish()
    {
        if (note1)
        {
            txt = "Mommy fought with daddy today.\n\nDaddy said he doesn’t love us, I think he’s angry.\n\nDaddy is gone, I don’t know where he is, mommy won’t tell me.\n\nMommy smells again…";
        }
        else if (note2)
        {
            txt = "I officially got suspended today for a fight.\n\nWhat the hell did they expect me to do? They weren’t the ones being bullied.\n\nMother got fired today again.Need to get a job.\n\nDid meet a nice girl though.";
        }
        else if (note3)
        {
            txt = "Big surprise, humiliated at work, at home, everywhere.\n\nAt least good old Jack understands me.";
        }
        else if (note4)
        {
            txt = "Barely have the strength to write.\n\nToo hard, too much work.\n\nHaven’t been to work in a while, haven’t left my bed.\n\nGirlfriend moved out, don’t know how to feel about it, don’t really feel anything these days.\n\nI think I know what I should do next.";
        }
        else if (note5)
        {
            txt = "Goodbye.";
        }
    }

    /// <summary>
    /// Chinese versions, tested in the same note1 to note5 order, so a given flag maps to the same
    /// note in every language.
    /// </summary>
    void ChangeToChinese()
    {
        if (note1)
        {
            txt = "今天妈妈和爸爸打架了。\n\n爸爸说他不爱我们，我想他是生气了。\n\n爸爸走了，我不知道他在哪，妈妈也不会告诉我。\n妈妈又笑了...";
        }
        else if (note2)
        {
            txt = "我今天因为打架而被正式禁赛了。\n\n他们到底想要我干什么？他们并不是被欺负的人。\n\n今天妈妈又被炒鱿鱼了。需要一份工作。\n不过确实遇见了个不错的女孩。";
        }
        else if (note3)
        {
            txt = "太意外，在单位，在家，在哪里都丢人。\n\n至少善良的老杰克懂我。";
        }
        else if (note4)
        {
            txt = "几乎没有力气写下去。\n\n太难了，这么多工作。\n这会没去工作，一直躺在床上。\n女朋友搬出去了，不知道有什么感觉，感觉空空的。\n\n我想我知道下一步该做什么了。";
        }
        else if (note5)
        {
            // Like every note5 branch, this is reached only when note1 to note4 are all false.
            txt = "再见。";
        }
    }

    /// <summary>
    /// French versions; a flag's position in this chain must match ChangeToEnglish, or notes would
    /// swap when the language changes.
    /// </summary>
    void ChangeToFrench()
    {
        if (note1)
        {
            txt = "Maman s'est disputée avec papa aujourd'hui.\n\nPapa a dit qu'il ne nous aime pas, je pense qu'il est en colère.\n\nPapa est parti, je ne sais pas où il est, maman ne me dira pas.\n\nMaman sent encore...";
        }
        else if (note2)
        {
            txt = "Aujourd'hui je suis officiellement suspendu pour une bagarre.\n\nQue diable m'attendent-ils de faire ? Ils ne sont pas ceux harcelés.\n\nMa mère a été virée à nouveau aujourd'hui. Besoin d'obtenir un emploi.\n\nPourtant ai rencontré une gentille fille.";
        }
        else if (note3)
        {
            txt = "Grande surprise, humilié au travail, à la maison, partout.\n\nAu moins bon vieux Jack me comprend.";
        }
        else if (note4)
        {
            txt = "J'ai à peine la force d'écrire.\n\nTrop dur, trop de travail.\n\nNe suis pas allé au travail pendant un certain temps, n'ai pas quitté mon lit.\n\nCopine a déménagé, ne sais pas comment me sentir à ce sujet, ne sens pas vraiment quoi que ce soit ces jours-ci.\n\nJe pense que je sais ce que je dois faire ensuite.";
        }
        else if (note5)
        {
            txt = "Au Revoir.";
        }
    }

    /// <summary>
    /// German versions; some strings end in "\n\n", which adds empty lines below the note in the
    /// Text.
    /// </summary>
    void ChangeToGerman()
    {
        if (note1)
        {
            txt = "Mama hat heute mit Papa gestritten.\n\nPapa hat gesagt, dass sie uns nicht liebt.Ich glaube, sie ist wütend.\n\nPapa ist weggegangen und ich weiß nicht, wo er ist.Mama sagt es mir nicht.\n\nMutti riecht wieder schlecht ...";
        }
        else if (note2)
        {
            txt = "Ich wurde heute offiziell wegen einer Prügelei suspendiert.\n\nWas zum Teufel haben die von mir erwartet? Sie waren ja nicht diejenigen, die gemobbt wurden.\n\nMama wurde heute wieder einmal gefeuert. Sie muss eine neue Arbeit finden.\nHabe aber ein nettes Mädchen getroffen.";
        }
        else if (note3)
        {
            txt = "Was für eine Überraschung, bei der Arbeit gedemütigt zu werden, zu Hause, überall.\n\nZumindest versteht mich der gute, alte Onkel Jack.\n\n";
        }
        else if (note4)
        {
            txt = "Habe kaum noch die Kraft zum Schreiben.\n\nZu hart, zu viel Arbeit.\nWar seit einiger zeit nicht auf der Arbeit, habe mein Bett nicht verlassen.\n\nMeine Freundin ist ausgezogen und ich weiß nicht wirklich, wie ich mich deswegen fühlen sollte. Ich kann nichts wirklich fühlen diese Tage.\n\nIch glaube, ich weiß, was ich als Nächstes tun sollte.\n\n";
        }
        else if (note5)
        {
            txt = "Auf Wiedersehen.";
        }
    }

    /// <summary>
    /// Russian versions with the same flag priority; like the German ones, several strings end with
    /// blank lines.
    /// </summary>
    void ChangeToRussian()
    {
        if (note1)
        {
            txt = "Мама с папой ругались сегодня.\n\nПапа сказал, что он не любит нас, я думаю, что он сердится.\n\nПапа ушел, я не знаю, где он, а мама не скажет мне.\n\nМамочка снова пахнет...\n\n";
        }
        else if (note2)
        {
            txt = "Меня официально наказали сегодня за драку.\n\nЧто, черт возьми, они ожидают, чтобы я сделала? Над ними же не издеваются.\n\nМаму опять уволили сегодня. Нужно найти работу.\n\nНо я встретил хорошую девушку.\n\n";
        }
        else if (note3)
        {
            txt = "Большой сюрприз, унижали на работе, дома, везде.\n\nПо крайней мере, старый добрый Джек понимает меня.\n\n";
        }
        else if (note4)
        {
            txt = "Едва есть силы, чтобы написать.\n\nСлишком тяжело, слишком много работы.\n\nНе ходил на работу уже столько времени, не покидал мою кровать.\n\nПодруга съехала, не знаю, как чувствовать себя по этому поводу, на самом деле не чувствую ничего в эти дни.\n\nЯ думаю, что знаю, что я должен делать дальше.";
        }
        else if (note5)
        {
            txt = "Прощай.";
        }
    }

    /// <summary>
    /// Spanish versions. Adding a sixth note means a new flag plus a branch in this method and in
    /// each other ChangeTo method.
    /// </summary>
    void ChangeToSpanish()
    {
        if (note1)
        {
            txt = "Mamá y papá pelearon hoy.\n\nPapá dijo que no nos quiere, creo que está enfadado.\n\nPapá se ha ido, no sé dónde está, y mami no me lo dice.\n\nMami huele mal...";
        }
        else if (note2)
        {
            txt = "Me suspendieron hoy por una pelea.\n\n¿Qué querían que hiciese? Estaban abusando de mí.\n\nMamá ha perdido su trabajo hoy. Necesita uno.\n\nConocí a una buena chica hoy, al menos.";
        }
        else if (note3)
        {
            txt = "Gran sorpresa, humillada en el trabajo, en casa, en todos sitios.\n\nAl menos el viejo Jack me entiende.";
        }
        else if (note4)
        {
            txt = "Apenas tengo fuerzas para esribir.\n\nMuy duro, muchísimo trabajo.\n\nNo he sido capaz de trabajar durante un tiempo, no he podido levantarme de la cama.\n\nMi novia se ha ido, no sé cómo sentirme, no soy capaz de sentir nada.\n\nCreo que sé lo que tengo que hacer.";
        }
        else if (note5)
        {
            txt = "Adios.";
        }
    }
}
