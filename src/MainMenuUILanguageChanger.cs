/*
 * Localizes one menu or options label. Each instance sits on a UI Text and has one of twenty
 * Inspector flags ticked to say which label it is. Every frame, Update reads the language from
 * PlayerPrefs into currentLanguage and calls the matching ChangeTo method. That method walks the
 * flags in a fixed order and writes the first matching translation into the cached Text. Because
 * nothing is kept between frames, a language change relabels the whole menu on the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUILanguageChanger : MonoBehaviour
{
    /// <summary>
    /// This field is public but overwritten every Update, so a value typed into the Inspector lasts
    /// only until the first frame.
    /// </summary>
    public string currentLanguage;
    /// <summary>
    /// Tick one per Text; flags are tested in declaration order. With txtBack and txtYes both true,
    /// the label reads "Back" ("返回" in Chinese).
    /// </summary>
    public bool txtContinue, txtNewGame, txtLoadCheckpoint, txtExit, txtOptions, txtResolution, txtFullscreen, txtWindowed, txtDisplay, txtAudioVolume, txtLanguage, txtAccept, txtBack, txtMainMenu, txtReloadCheckpoint, txtAreYouSureYouWantToStartNewGame, txtYourProgressWillBeLost, txtYes, txtNo, txtAreYouSureCheckpoint;
    /// <summary>
    /// Cached in Start; all six ChangeTo methods write only through it.
    /// </summary>
    private Text txt;

    // Use this for initialization
    void Start()
    {
        // Requires a Text on the same GameObject; without one, every ChangeTo call throws on txt.
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Falls back to "English" when no language has been saved yet.
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        // Keys are exact and case-sensitive. Chinese is matched only as "Simplified Chinese", so a
        // stored "Chinese" would hit the default.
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
                // For an unknown value, no ChangeTo runs, so the Text keeps whatever it last
                // showed, and this is logged every frame.
                print("Problem with language selection");
                break;
        }
    }

    /// <summary>
    /// Writes txt.text only for the first true flag; with none set, the Text keeps the string
    /// authored on it.
    /// </summary>
    void ChangeToEnglish()
    {
        if (txtContinue)
        {
            // The text is rewritten every frame even when unchanged, which also replaces any text
            // another script sets on this Text.
            txt.text = "Continue";
        }
        else if (txtNewGame)
        {
            txt.text = "New Game";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Load Checkpoint";
        }
        else if (txtExit)
        {
            // This sets the Exit label only; this script never quits the application itself.
            txt.text = "Exit";
        }
        else if (txtOptions)
        {
            txt.text = "Options";
        }
        else if (txtResolution)
        {
            txt.text = "Resolution";
        }
        else if (txtFullscreen)
        {
            txt.text = "Fullscreen";
        }
        else if (txtWindowed)
        {
            txt.text = "Windowed";
        }
        else if (txtDisplay)
        {
            txt.text = "Display";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Audio Volume";
        }
        else if (txtLanguage)
        {
            txt.text = "Language";
        }
        else if (txtAccept)
        {
            txt.text = "Accept";
        }
        else if (txtBack)
        {
            txt.text = "Back";
        }
        else if (txtMainMenu)
        {
            // The position of Main Menu and Reload Checkpoint in the chain matters only when
            // several flags are ticked on one Text.
            txt.text = "Main Menu";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Reload Checkpoint";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            // Sentence-length prompts share this chain with one-word buttons; only the flag
            // decides which one a given Text receives.
            txt.text = "Are you sure you want to start new game?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Your progress will be lost.";
        }
        else if (txtYes)
        {
            txt.text = "Yes";
        }
        else if (txtNo)
        {
            txt.text = "No";
        }
        else if (txtAreYouSureCheckpoint)
        {
            // Last in the chain, so this branch is reached only when all nineteen earlier flags
            // are false.
            txt.text = "Are you sure you want to load selected checkpoint？";
        }
    }

    /// <summary>
    /// Chinese labels. The branch order mirrors ChangeToEnglish, so each flag means the same label
    /// in every language.
    /// </summary>
    void ChangeToChinese()
    {
        if (txtContinue)
        {
            txt.text = "继续";
        }
        else if (txtNewGame)
        {
            txt.text = "新游戏";
        }
        else if (txtLoadCheckpoint)
        {
            // Example: txtLoadCheckpoint alone gives "载入存档点", while txtReloadCheckpoint alone
            // gives "重新载入存档点".
            txt.text = "载入存档点";
        }
        else if (txtExit)
        {
            txt.text = "退出";
        }
        else if (txtOptions)
        {
            txt.text = "选项";
        }
        else if (txtResolution)
        {
            txt.text = "分辨率";
        }
        else if (txtFullscreen)
        {
            txt.text = "全屏";
        }
        else if (txtWindowed)
        {
            txt.text = "窗口化";
        }
        else if (txtDisplay)
        {
            txt.text = "显示";
        }
        else if (txtAudioVolume)
        {
            txt.text = "音量";
        }
        else if (txtLanguage)
        {
            txt.text = "语言";
        }
        else if (txtAccept)
        {
            txt.text = "接受";
        }
        else if (txtBack)
        {
            txt.text = "返回";
        }
        else if (txtMainMenu)
        {
            txt.text = "主菜单";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "重新载入存档点";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            // The prompt ends in a full-width question mark, matching Chinese punctuation.
            txt.text = "确定想要开始新游戏？";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "您的游戏进度将会丢失。";
        }
        else if (txtYes)
        {
            txt.text = "是";
        }
        else if (txtNo)
        {
            txt.text = "否";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "你确信要装载所有选中的关卡吗？";
        }
    }

    /// <summary>
    /// French labels. "Options" matches the English word, but it still has its own branch, so every
    /// flag gets a string per language.
    /// </summary>
    void ChangeToFrench()
    {
        if (txtContinue)
        {
            // Example: txtContinue ticked with Language "French" gives "Continuer"; switching to
            // "German" gives "Weiter" on the next frame.
            txt.text = "Continuer";
        }
        else if (txtNewGame)
        {
            txt.text = "Nouvelle partie";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Charger le point de contrôle";
        }
        else if (txtExit)
        {
            txt.text = "Quitter";
        }
        else if (txtOptions)
        {
            txt.text = "Options";
        }
        else if (txtResolution)
        {
            txt.text = "Résolution";
        }
        else if (txtFullscreen)
        {
            txt.text = "Plein écran";
        }
        else if (txtWindowed)
        {
            txt.text = "Fenêtré";
        }
        else if (txtDisplay)
        {
            txt.text = "Affichage";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Volume audio";
        }
        else if (txtLanguage)
        {
            txt.text = "Langue";
        }
        else if (txtAccept)
        {
            txt.text = "Accepter";
        }
        else if (txtBack)
        {
            txt.text = "Retour";
        }
        else if (txtMainMenu)
        {
            txt.text = "Menu principal";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Recharger le point de contrôle";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "Êtes-vous sûr de vouloir commencer une nouvelle partie ?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Votre progression sera perdue.";
        }
        else if (txtYes)
        {
            txt.text = "Oui";
        }
        else if (txtNo)
        {
            txt.text = "Non";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Êtes-vous certain de vouloir charger le point de contrôle sélectionné?";
        }
    }

    /// <summary>
    /// German labels in the same flag order; "Display" is reused unchanged from English.
    /// </summary>
    void ChangeToGerman()
    {
        if (txtContinue)
        {
            txt.text = "Weiter";
        }
        else if (txtNewGame)
        {
            txt.text = "Neues Spiel";
        }
        else if (txtLoadCheckpoint)
        {
            // "Checkpoint" stays an English loanword in both the load and reload labels.
            txt.text = "Checkpoint laden";
        }
        else if (txtExit)
        {
            txt.text = "Beenden";
        }
        else if (txtOptions)
        {
            txt.text = "Optionen";
        }
        else if (txtResolution)
        {
            txt.text = "Auflösung";
        }
        else if (txtFullscreen)
        {
            txt.text = "Vollbildschirm";
        }
        else if (txtWindowed)
        {
            txt.text = "Fensteransicht";
        }
        else if (txtDisplay)
        {
            txt.text = "Display";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Lautstärke";
        }
        else if (txtLanguage)
        {
            txt.text = "Sprache";
        }
        else if (txtAccept)
        {
            txt.text = "Akzeptieren";
        }
        else if (txtBack)
        {
            txt.text = "Zurück";
        }
        else if (txtMainMenu)
        {
            txt.text = "Hauptmenü";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Checkpoint neu laden";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            // Uses the informal "du" form, as the other German prompts do.
            txt.text = "Bist du sicher, dass du eine neues Spiel starten möchtest?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Dein Fortschritt geht verloren.";
        }
        else if (txtYes)
        {
            txt.text = "Ja";
        }
        else if (txtNo)
        {
            txt.text = "Nein";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Bist du sicher, dass du den ausgewählten Speicherstand laden möchtest";
        }
    }

    /// <summary>
    /// Russian labels. Any new flag needs a branch here and in the five other ChangeTo methods, or
    /// that label keeps its old text in this language.
    /// </summary>
    void ChangeToRussian()
    {
        if (txtContinue)
        {
            // Example: a Text with only txtContinue set shows "Продолжить" while Language is
            // "Russian".
            txt.text = "Продолжить";
        }
        else if (txtNewGame)
        {
            txt.text = "Новая игра";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Загрузить контрольную точку";
        }
        else if (txtExit)
        {
            txt.text = "Выход";
        }
        else if (txtOptions)
        {
            txt.text = "Настройки";
        }
        else if (txtResolution)
        {
            txt.text = "Разрешение";
        }
        else if (txtFullscreen)
        {
            txt.text = "Полноэкранный";
        }
        else if (txtWindowed)
        {
            txt.text = "Оконный";
        }
        else if (txtDisplay)
        {
            txt.text = "Дисплей";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Громкость звука";
        }
        else if (txtLanguage)
        {
            txt.text = "Язык";
        }
        else if (txtAccept)
        {
            txt.text = "Принять";
        }
        else if (txtBack)
        {
            txt.text = "Назад";
        }
        else if (txtMainMenu)
        {
            txt.text = "Главное меню";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Перезагрузить контрольную точку";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "Вы уверены, что хотите начать новую игру?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Ваш прогресс будет потерян.";
        }
        else if (txtYes)
        {
            txt.text = "Да";
        }
        else if (txtNo)
        {
            txt.text = "Нет";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Ты уверена, что хочешь загрузить выбранную контрольную точку";
        }
    }

    /// <summary>
    /// Spanish labels, the last language handled. A seventh language needs a case in Update's
    /// switch plus a method like this one.
    /// </summary>
    void ChangeToSpanish()
    {
        if (txtContinue)
        {
            txt.text = "Continuar";
        }
        else if (txtNewGame)
        {
            txt.text = "Nueva partida";
        }
        else if (txtLoadCheckpoint)
        {
            txt.text = "Cargar punto de control";
        }
        else if (txtExit)
        {
            txt.text = "Salir";
        }
        else if (txtOptions)
        {
            txt.text = "Opciones";
        }
        else if (txtResolution)
        {
            txt.text = "Resolución";
        }
        else if (txtFullscreen)
        {
            txt.text = "Pantalla completa";
        }
        else if (txtWindowed)
        {
            txt.text = "Modo ventana";
        }
        else if (txtDisplay)
        {
            txt.text = "Monitor";
        }
        else if (txtAudioVolume)
        {
            txt.text = "Volumen";
        }
        else if (txtLanguage)
        {
            txt.text = "Idioma";
        }
        else if (txtAccept)
        {
            txt.text = "Aceptar";
        }
        else if (txtBack)
        {
            txt.text = "Atrás";
        }
        else if (txtMainMenu)
        {
            txt.text = "Menú principal";
        }
        else if (txtReloadCheckpoint)
        {
            txt.text = "Recargar punto de control";
        }
        else if (txtAreYouSureYouWantToStartNewGame)
        {
            txt.text = "¿Estás seguro de que quieres comenzar una nueva partida?";
        }
        else if (txtYourProgressWillBeLost)
        {
            txt.text = "Se perderá tu progreso.";
        }
        else if (txtYes)
        {
            // Example: with Language "Spanish" and txtYes ticked, the Text reads "Sí". With only
            // txtNo ticked, it reads "No", the same as English.
            txt.text = "Sí";
        }
        else if (txtNo)
        {
            txt.text = "No";
        }
        else if (txtAreYouSureCheckpoint)
        {
            txt.text = "Seguro que quieres cargar el punto de control seleccionado";
        }
    }
}
