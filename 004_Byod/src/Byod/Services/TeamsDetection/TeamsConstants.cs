/*
 * Holds fixed lookup data for finding the Teams client and reading its UI. It covers the process
 * names whose windows are wanted, a window class name, and sets of visible UI labels, each given
 * in many display languages. It also has a table that turns UI Automation control type ids into
 * short readable names. Every member is a constant or a static read-only field filled once when
 * the type is first used. The readonly modifier fixes only which array each field points to, so
 * the array entries themselves are shared by every reader and must be treated as fixed.
 */
namespace Byod.Services.TeamsDetection;

/// <summary>
/// All members are static or const, so no instance is needed to read any of them.
/// </summary>
internal class TeamsConstants
{
    /// <summary>
    /// Can list the two names before their declarations because const fields are compile-time
    /// values, so this array never sees them unset. To target another process kind, add its
    /// constant and list it here as well.
    /// </summary>
    public static readonly string[] TargetProcessNames =
    [
        TeamsProcessName, ThirdPartyProcessName
    ];
    #region Process

    /// <summary>
    /// Besides being a target name, this is the kind of value that ends up in
    /// WindowInfo.ProcessName, because the scanner copies the process type name stored in
    /// WindowEnumContext.TargetProcessIds into each window it records.
    /// </summary>
    public const string TeamsProcessName = "ms-teams";

    /// <summary>
    /// Second process kind, checked through TargetProcessNames alongside the Teams name; its value
    /// is kept exactly as written.
    /// </summary>
    public const string ThirdPartyProcessName = "ThirdParty";
    #endregion
    #region Window

    /// <summary>
    /// A single exact class name, with no localized variants, unlike the text sets below.
    /// </summary>
    public const string WindowClassName = "TeamsWebView";
    #endregion
    #region UIAutomation

    /// <summary>
    /// Label of the stop sharing control, one entry per display language, each in its literal
    /// displayed form with its own capitalisation, as in "Stop Sharing" against "Stop deling". A
    /// language with no entry here has nothing to match.
    /// </summary>
    public static readonly string[] StopSharingTexts =
    [
        "Arrêter le partage", "Deixa de compartir", "Dejar de compartir", "Delen stoppen", "Dừng Chia sẻ",
        "Hentikan Berbagi", "Hætta að deila", "Ihinto ang Pagbabahagi", "Interrompi condivisione", "Lopeta jakaminen",
        "Lõpeta jagamine", "Megosztás leállítása", "Nicht mehr teilen", "Ndalo bashkëndarjen", "Opriți distribuirea",
        "Parar de compartir", "Parar de compartilhar", "Paylaşımı Durdur", "Paylaşmanı dayandır", "Přestat sdílet",
        "Sluta dela", "Stabdyti bendrinimą", "Stop Sharing", "Stop deling", "Stopio Rhannu", "Stopp deling",
        "Ustavi skupno rabo", "Utzi partekatzeari", "Zastaviť zdieľanie", "Zaustavi deljenje", "Zatrzymaj udostępnianie",
        "Відкликати спільний доступ", "Отменить общий доступ", "Престани со споделување", "Спри споделянето", "הפסק שיתוף",
        "إيقاف المشاركة", "หยุดการแชร์", "शेयर करना बंद करें", "共有を停止", "停止共享", "停止共用", "공유 중지",
        "Διακοπή κοινοποίησης", "გაზიარების შეწყვეტა", "Pārtraukt kopīgošanu", "Prekini dijeljenje"
    ];

    /// <summary>
    /// Same pattern for the control that ends a whiteboard session. A language can appear with more
    /// than one wording, as German does with "Whiteboard stoppen" and "Whiteboard beenden", so the
    /// entries outnumber the languages.
    /// </summary>
    public static readonly string[] StopWhiteboardTexts =
    [
        "Detener pizarra", "Gelditu arbel zuria", "Ihinto ang whiteboard", "Arrêter le tableau blanc", "Parar encerado",
        "Zaustavi zaslonsku ploču", "Stöðva stafræna töflu", "Interrompi lavagna", "Apturēt balto tāfeli", "Stabdyti interaktyviąją lentą",
        "Rajztábla leállítása", "Waqqaf il-whiteboard", "Запри ја белата табла", "Whiteboard stoppen", "Stopp tavle", "Stopp tavla",
        "Zatrzymaj tablicę", "Parar quadro", "Opriți tabla albă", "Ndalo dërrasën e bardhë", "Zastaviť tabuľu", "Ustavi tablo",
        "Zaustavi belu tablu", "Lopeta luonnoslehtiö", "Stoppa whiteboard", "Dừng bảng trắng", "Beyaz tahtayı durdur", "Para la pissarra",
        "Διακοπή πίνακα", "Спиране на таблото", "Сандық тақтаны тоқтату", "Остановить работу Whiteboard", "Заустави белу таблу",
        "Зупинити дошку", "თეთრი დაფის შეჩერება", "הפסק לוח ציור", "إيقاف السبورة البيضاء", "توقف تخته سفید", "Whiteboard रोकें",
        "หยุดไวท์บอร์ด", "화이트보드 중지", "停止白板", "Stop witbord", "ホワイトボードの停止", "Elektron lövhəni dayandırın",
        "Hentikan papan tulis", "Zaustavi Whiteboard", "Atura la pissarra", "Zastavit tabuli", "Atal bwrdd gwyn", "Stop whiteboard",
        "Whiteboard beenden", "Peata tahvel"
    ];

    /// <summary>
    /// Same pattern for the start meeting label. Entries are not sorted by language, so checking
    /// whether a wording is already present means scanning the whole array.
    /// </summary>
    public static readonly string[] StartMeetingTexts =
    [
        "Iniciar reunión", "Hasi bilera", "Simulan ang pagpupulong", "Commencer la réunion", "Započni sastanak", "Hefja fund",
        "Avvia riunione", "Sākt sapulci", "Pradėti susitikimą", "Értekezlet indítása", "Editja l-laqgħa", "Започни го состанокот",
        "Vergadering starten", "Start møte", "Rozpocznij spotkanie", "Iniciar reunião", "Începeți întâlnirea", "Nis takimin",
        "Začať schôdzu", "Začni srečanje", "Aloita kokous", "Starta möte", "Bắt đầu cuộc họp", "Toplantı başlat", "Inicia la reunió",
        "Έναρξη σύσκεψης", "Започване на събрание", "Жиналысты бастау", "Начать собрание", "Започните састанак", "Почати нараду",
        "ონლაინ-კრების დაწყება", "התחל פגישה", "بدء الاجتماع", "شروع جلسه", "मीटिंग शुरू करें", "เริ่มการประชุม", "모임 시작",
        "开始会议", "Begin vergadering", "会議を開始", "開始會議", "Görüş başladın", "Mulai rapat", "Zahájit schůzku",
        "Cychwyn cyfarfod", "Start mødet", "Besprechung starten", "Alusta koosolekut", "Start meeting"
    ];

    /// <summary>
    /// Holds only an English and a Danish wording, so this set covers far fewer languages than the
    /// sets above.
    /// </summary>
    public static readonly string[] JoinMeetingWithRoomTexts =
    [
        "Join your meeting with this room", "Deltag i dit møde med dette rum"
    ];

    /// <summary>
    /// Holds only an English and a Spanish wording.
    /// </summary>
    public static readonly string[] SharedContentViewTexts =
    [
        "Shared content view", "Vista de contenido compartido"
    ];

    /// <summary>
    /// Each entry is one long string holding two sentences run together, and it is kept exactly as
    /// written. A change in either sentence needs a new full string here.
    /// </summary>
    public static readonly string[] InvitePeopleDialogTexts =
    [
        "Invite people to join you Use the console to search for people you want to invite.",
        "Invitar a alguien a unirse Buscar contactos a los que quiera invitar."
    ];

    /// <summary>
    /// Prefixes, not whole titles. Each entry ends with a space that belongs to the prefix, so
    /// trimming it changes which text counts as starting with it.
    /// </summary>
    public static readonly string[] MeetingWindowTitlePrefixes =
    [
        "Meeting with ", "Reunión con "
    ];
    
    public static readonly string[] CastingSubtitleTexts = [
        ""
    ];

    /// <summary>
    /// Names of a minimize control across languages. One spelling such as "Minimizar" can serve
    /// several languages that share it, so it is listed only once.
    /// </summary>
    public static readonly string[] MinimizeEdgeTexts =
    [
        "Réduire", "Minimitza", "Minimizar", "Minimaliseren", "Thu nhỏ", "Minimalkan", "Lágmarka", "I-minimize",
        "Riduci", "Pienennä", "Minimeeri", "Kis méret", "Minimieren", "Minimizo", "Minimizați", "Simge durumuna küçült",
        "Kiçilt", "Minimalizovat", "Minimera", "Minimizuoti", "最小化", "Minimer", "Lleihau", "Minimiziraj", "Minimizatu",
        "Minimalizovať", "Umanji", "Minimalizuj", "Згорнути", "Свернуть", "Минимизирај", "Минимизирай", "מזער", "تصغير",
        "ย่อเล็กสุด", "छोटा करें", "Minimize", "최소화", "Ελαχιστοποίηση", "ჩაკეცვა", "Minimizēt", "Imminimizza",
        "کوچک کردن", "Кішірейту", "Minimaliseer", "Умањи"
    ];
    /// <summary>
    /// Both Chinese script forms appear ("我仍在浏览" and "我仍在瀏覽"), and Spanish appears twice with
    /// different wordings ("Todavía estoy navegando", "Aún estoy navegando"), so this set also
    /// holds more entries than languages.
    /// </summary>
    public static readonly string[] StillBrowsingTexts =
    [
        "Je navigue encore", "Encara estic navegant", "Todavía estoy navegando", "Aún estoy navegando", "Ik ben nog aan het browsen",
        "Tôi vẫn đang duyệt", "Saya masih menjelajah", "Ég er enn að vafra", "Nagba-browse pa rin ako", "Sto ancora navigando",
        "Selaan edelleen", "Sirvin endiselt", "Még böngészek", "Ich surfe noch", "Po shfletoj ende", "Încă navighez",
        "Aínda estou navegando", "Ainda estou navegando", "Hâlâ göz atıyorum", "Hələ də baxıram", "Pořád prohlížím",
        "Jag surfar fortfarande", "Vis dar naršau", "我仍在瀏覽", "Jeg browser stadig", "Rwy'n dal i bori", "Jeg surfer fortsatt",
        "Še vedno brskam", "Oraindik arakatzen ari naiz", "Stále prehliadam", "I dalje pregledam", "Nadal przeglądam",
        "Я все ще переглядаю", "Я всё ещё просматриваю", "Сè уште прелистувам", "Все още разглеждам", "אני עדיין גולש",
        "ما زلت أتصفح", "ฉันยังคงเรียกดูอยู่", "मैं अभी भी ब्राउज़ कर रहा हूँ", "まだ閲覧中", "我仍在浏览",
        "I'm still browsing", "계속 탐색 중", "Εξακολουθώ να περιηγούμαι", "ჯერ კიდევ ვათვალიერებ", "Es joprojām pārlūkoju",
        "Još pregledavam", "Għadni nibbrawżja", "هنوز در حال مرور هستم", "Әлі де шолып жүрмін", "Ek blaai nog steeds",
        "И даље прегледам"
    ];
    /// <summary>
    /// A language can have more than one entry here, as with "Finalizar sesión" and "Cerrar
    /// sesión".
    /// </summary>
    public static readonly string[] EndSessionTexts =
    [
        "Terminer la session", "Finalitza la sessió", "Finalizar sesión", "Cerrar sesión", "Sessie beëindigen",
        "Kết thúc phiên", "Akhiri sesi", "Ljúka lotu", "Tapusin ang session", "Termina sessione", "Lopeta istunto",
        "Lõpeta seanss", "Munkamenet befejezése", "Sitzung beenden", "Përfundo sesionin", "Încheiați sesiunea",
        "Encerrar sessão", "Oturumu sonlandır", "Sessiyanı bitir", "Ukončit relaci", "Avsluta session", "Baigti seansą",
        "結束工作階段", "Afslut session", "Dod â'r sesiwn i ben", "Avslutt økt", "Končaj sejo", "Amaitu saioa",
        "Ukončiť reláciu", "Završi sesiju", "Zakończ sesję", "Завершити сеанс", "Завершить сеанс", "Заврши ја сесијата",
        "Прекрати сесията", "סיים את ההפעלה", "إنهاء الجلسة", "สิ้นสุดเซสชัน", "सत्र समाप्त करें", "セッションの終了",
        "结束会话", "End session", "세션 종료", "Τερματισμός περιόδου λειτουργίας", "სესიის დასრულება", "Beigt sesiju",
        "Ittemm is-sessjoni", "پایان جلسه", "Сеансты аяқтау", "Beëindig sessie", "Заврши сесију"
    ];
    /// <summary>
    /// Maps a UI Automation control type id to the id's own name without the UIA_ prefix and the
    /// ControlTypeId suffix, so UIA_ButtonControlTypeId gives "Button". The inner Dictionary is
    /// filled by Add calls, so a repeated key would throw during static initialisation. Nothing
    /// else references the inner map, so the table can't change afterwards. For an id missing here,
    /// the indexer throws KeyNotFoundException, while TryGetValue returns false. ControlInfo stores
    /// the type as an int, so a lookup needs a cast back.
    /// </summary>
    public static readonly System.Collections.ObjectModel.ReadOnlyDictionary<global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID, string>
        ControlTypeMappings = new(new Dictionary<global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID, string>
        {
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ButtonControlTypeId, "Button" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_CalendarControlTypeId, "Calendar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_CheckBoxControlTypeId, "CheckBox" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ComboBoxControlTypeId, "ComboBox" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_EditControlTypeId, "Edit" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_HyperlinkControlTypeId, "Hyperlink" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ImageControlTypeId, "Image" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ListItemControlTypeId, "ListItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ListControlTypeId, "List" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_MenuControlTypeId, "Menu" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_MenuBarControlTypeId, "MenuBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_MenuItemControlTypeId, "MenuItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ProgressBarControlTypeId, "ProgressBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_RadioButtonControlTypeId, "RadioButton" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ScrollBarControlTypeId, "ScrollBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_SliderControlTypeId, "Slider" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_SpinnerControlTypeId, "Spinner" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_StatusBarControlTypeId, "StatusBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TabControlTypeId, "Tab" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TabItemControlTypeId, "TabItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TextControlTypeId, "Text" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ToolBarControlTypeId, "ToolBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ToolTipControlTypeId, "ToolTip" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TreeControlTypeId, "Tree" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TreeItemControlTypeId, "TreeItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_CustomControlTypeId, "Custom" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_GroupControlTypeId, "Group" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_ThumbControlTypeId, "Thumb" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_DataGridControlTypeId, "DataGrid" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_DataItemControlTypeId, "DataItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_DocumentControlTypeId, "Document" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_SplitButtonControlTypeId, "SplitButton" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_WindowControlTypeId, "Window" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_PaneControlTypeId, "Pane" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_HeaderControlTypeId, "Header" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_HeaderItemControlTypeId, "HeaderItem" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TableControlTypeId, "Table" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_TitleBarControlTypeId, "TitleBar" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_SeparatorControlTypeId, "Separator" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_SemanticZoomControlTypeId, "SemanticZoom" },
            { global::Windows.Win32.UI.Accessibility.UIA_CONTROLTYPE_ID.UIA_AppBarControlTypeId, "AppBar" }
        });
    #endregion
}
