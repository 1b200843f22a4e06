/*
 * Builds one string table per language when the type is first initialized, with every table
 * indexed the same way by position. LanguageEN is written out in full. Each other table comes from
 * Translate, which clones LanguageEN, puts the given texts at the positions listed in
 * s_TranslatedIndexes, and writes the names from OriginalLanguages over the language-name entries.
 * FillKeys runs last, after every table exists. Position is what ties LanguageEN,
 * s_TranslatedIndexes and the constants 89 and 125 in Translate together, so all three must change
 * together.
 */
using System.Collections.Generic;
using Common.App.Resource;

namespace App.Resource
{
    /// <summary>
    /// Generated part: fills the language tables and Keys. LanguageEN holds every text; every other
    /// table starts as its copy and carries the translation of the texts the screens and popups show.
    /// </summary>
    public partial class CommonText
    {
        /// <summary>
        /// Indexes translated in every language, in the order Translate takes them:
        /// AboutTitle, AboutBuyFull, AboutRateApp, AboutFeedback, Settings, SettingsLanguageAsDefault,
        /// SettingsLanguageSelect, AppUpdateInfoBody, AppUpdateVersionThis, AppUpdateVersionAvail,
        /// AppRatingRemind, AppFullVersionRemind, MessageNotAgain, Language, OK, Cancel.
        /// </summary>
        static readonly int[] s_TranslatedIndexes = { 0, 3, 5, 7, 23, 32, 34, 55, 56, 57, 61, 63, 70, 71, 74, 76 };

        /// <summary>
        /// A static constructor runs once, before the first use of any CommonText static member, so
        /// every table is complete when a screen first reads a text. The order inside matters:
        /// LanguageEN must be assigned before the first Translate call, because Translate clones
        /// it.
        /// </summary>
        static CommonText()
        {
            // A text's index is its place in this list, marked every ten by the comments: 142
            // entries, 0 to 141. Inserting or removing an entry shifts every later index, so
            // s_TranslatedIndexes, the targets 89 to 118 and 125 in Translate, and all the
            // translated tables would then point at the wrong text. For example, "Settings" is
            // entry 23, the fifth value in s_TranslatedIndexes, so the fifth argument of each
            // Translate call replaces it. The language names in this table stay in English.
            LanguageEN = new string[]
            {
                // 0
                "About",
                "Trial version",
                "Check for the ad-free version",
                "Buy the full version",
                "Check for updates",
                "Rate this app",
                "Download our other apps",
                "Send feedback",
                "Remove ads",
                "Buy the ad-free version to remove all ads from this app.",
                // 10
                "Ad-free version",
                "The ad-free version is available in the store.",
                "New in this version",
                "You are using the ad-free version.",
                "Feedback",
                "Enter your feedback here",
                "Send",
                "How do you want to send your feedback?",
                "Send it anonymously, or by email so that we can answer you.",
                "Send anonymously",
                // 20
                "Send by email",
                "Thank you for your feedback!",
                "Your feedback could not be sent. Please try again later.",
                "Settings",
                "Run under the lock screen",
                "Keep the screen on",
                "Enable screenshots",
                "Email address for screenshots",
                "The screenshot is attached to this email.",
                "Screenshot",
                // 30
                "Attach screenshot",
                "Screenshot taken",
                "Always use the selected language",
                "The change takes effect after the app is restarted.",
                "Select language",
                "Show the system tray",
                "Show the title",
                "Create start icon",
                "Pins a shortcut to the start screen.",
                "Icon manager",
                // 40
                "Pin to start",
                "Text in image",
                "Enter the text shown in the icon",
                "The icon was pinned to the start screen.",
                "Error report",
                "An unexpected error occurred. Do you want to send an error report?",
                "You are using the trial version.",
                "A free version of this app is available.",
                "Please buy the full version to keep using all features.",
                "Trial reminder",
                // 50
                "Your trial period has expired.",
                "Trial expired",
                "Download the full version",
                "Download the free version",
                "Update available",
                "A new version is available. Do you want to update now?",
                "This version: ",
                "Available version: ",
                "The trial version has all features for a limited time.",
                "Start trial",
                // 60
                "Days left in the trial: ",
                "Do you like this app? Please rate it in the store.",
                "Have a look at our other apps in the store.",
                "The full version has no ads. Do you want to get it now?",
                "Close ad",
                "Ads keep this app free. To remove them, buy the full version.",
                "Buy full version",
                "Remove ads now",
                "The full version is now available at a lower price.",
                "Enter or select an email address",
                // 70
                "Don't show this message again",
                "Language",
                "Yes",
                "No",
                "OK",
                "Back",
                "Cancel",
                "Thank you",
                "Warning",
                "Confirm",
                // 80
                "Notice",
                "Notification",
                "Please confirm",
                "Attention",
                "Reminder",
                "Important",
                "Error",
                "This feature is only available in the full version.",
                "More features in the Pro version",
                "English",
                // 90
                "German",
                "Chinese (Simplified)",
                "Chinese (Traditional)",
                "Czech",
                "Danish",
                "Dutch",
                "Finnish",
                "French",
                "Greek",
                "Hungarian",
                // 100
                "Indonesian",
                "Italian",
                "Japanese",
                "Korean",
                "Malay",
                "Norwegian (Bokmål)",
                "Polish",
                "Portuguese",
                "Russian",
                "Spanish",
                // 110
                "Swedish",
                "Thai",
                "Arabic",
                "Turkish",
                "Vietnamese",
                "Romanian",
                "Slovak",
                "Bulgarian",
                "Ukrainian",
                "Checking the internet connection...",
                // 120
                "No internet connection.",
                "Only a slow 2G connection is available.",
                "You are connected over mobile data. Charges may apply.",
                "Allow sending anonymous logs",
                "Help improve the translation",
                "Hindi",
                "Translation",
                "Translations are made by volunteers and may contain mistakes.",
                "Translation options",
                "Send my corrections",
                // 130
                "Your corrected texts are sent with your feedback.",
                "Show all texts",
                "The translation was sent. Thank you!",
                "The translation could not be sent.",
                "Use my own translation",
                "Unlock",
                "Visit us on Facebook",
                "Unlock code",
                "Enter your unlock code to unlock the full version.",
                "Send feedback to get an unlock code.",
                // 140
                "Help translate the app to get an unlock code.",
                "Enter unlock code"
            };
            // Arguments follow s_TranslatedIndexes slot by slot: "Über" lands at 0,
            // "Einstellungen" at 23, "Sprache" at 71 and "Abbrechen" at 76. Every other entry
            // keeps its English text.
            LanguageDE = Translate(
                "Über", "Vollversion kaufen", "App bewerten", "Feedback senden",
                "Einstellungen", "Ausgewählte Sprache immer verwenden", "Sprache auswählen",
                "Eine neue Version ist verfügbar. Jetzt aktualisieren?", "Diese Version: ",
                "Verfügbare Version: ", "Gefällt Ihnen diese App? Bitte bewerten Sie sie im Store.",
                "Die Vollversion hat keine Werbung. Jetzt holen?", "Diese Meldung nicht mehr anzeigen",
                "Sprache", "OK", "Abbrechen");
            // The French texts keep a space before "?" and ":", as French typography does. The
            // version labels at 56 and 57 still end in a space, like the English ones.
            LanguageFR = Translate(
                "À propos", "Acheter la version complète", "Noter cette application",
                "Envoyer un commentaire", "Paramètres",
                "Toujours utiliser la langue choisie", "Choisir la langue",
                "Une nouvelle version est disponible. Mettre à jour maintenant ?", "Cette version : ",
                "Version disponible : ",
                "Vous aimez cette application ? Merci de la noter dans le store.",
                "La version complète est sans publicité. L'obtenir maintenant ?",
                "Ne plus afficher ce message", "Langue", "OK", "Annuler");
            // The fifteenth argument, "Aceptar", goes to 74, so the OK text here differs from
            // English. Most other tables pass "OK" unchanged in that slot.
            LanguageES = Translate(
                "Acerca de", "Comprar la versión completa", "Valorar esta aplicación",
                "Enviar comentarios", "Configuración",
                "Usar siempre el idioma seleccionado", "Seleccionar idioma",
                "Hay una nueva versión disponible. ¿Actualizar ahora?", "Esta versión: ",
                "Versión disponible: ", "¿Te gusta esta aplicación? Valórala en la tienda, por favor.",
                "La versión completa no tiene anuncios. ¿Obtenerla ahora?",
                "No volver a mostrar este mensaje", "Idioma", "Aceptar", "Cancelar");
            // The eighth argument, the update question, lands at 55, and "Versione disponibile: "
            // lands at 57.
            LanguageIT = Translate(
                "Informazioni", "Acquista la versione completa", "Valuta questa app",
                "Invia feedback", "Impostazioni",
                "Usa sempre la lingua selezionata", "Seleziona lingua",
                "È disponibile una nuova versione. Aggiornare ora?", "Questa versione: ",
                "Versione disponibile: ", "Ti piace questa app? Valutala nello store.",
                "La versione completa non ha pubblicità. Vuoi ottenerla ora?",
                "Non mostrare più questo messaggio", "Lingua", "OK", "Annulla");
            // The tenth argument goes to 57 and the eleventh, the rating request, to 61. A text
            // out of order would appear under another key.
            LanguagePT = Translate(
                "Sobre", "Comprar a versão completa", "Avaliar este app",
                "Enviar comentários", "Configurações", "Sempre usar o idioma selecionado",
                "Selecionar idioma", "Uma nova versão está disponível. Atualizar agora?",
                "Esta versão: ", "Versão disponível: ",
                "Gostou deste app? Avalie-o na loja, por favor.",
                "A versão completa não tem anúncios. Obter agora?",
                "Não mostrar esta mensagem novamente", "Idioma", "OK", "Cancelar");
            // The thirteenth argument, "Dit bericht niet meer tonen", lands at 70, the text for
            // the don't-show-again choice.
            LanguageNL = Translate(
                "Over", "Volledige versie kopen", "Deze app beoordelen",
                "Feedback sturen", "Instellingen", "Altijd de gekozen taal gebruiken", "Taal kiezen",
                "Er is een nieuwe versie beschikbaar. Nu bijwerken?", "Deze versie: ",
                "Beschikbare versie: ", "Vind je deze app leuk? Beoordeel hem dan in de store.",
                "De volledige versie heeft geen advertenties. Nu downloaden?",
                "Dit bericht niet meer tonen", "Taal", "OK", "Annuleren");
            // "Om" at 0 also appears in the Swedish and Norwegian tables, but each call clones its
            // own array, so editing one table leaves the others unchanged.
            LanguageDA = Translate(
                "Om", "Køb den fulde version", "Bedøm denne app", "Send feedback",
                "Indstillinger", "Brug altid det valgte sprog", "Vælg sprog",
                "En ny version er tilgængelig. Opdater nu?", "Denne version: ", "Tilgængelig version: ",
                "Kan du lide denne app? Bedøm den venligst i butikken.",
                "Den fulde version har ingen reklamer. Hent den nu?", "Vis ikke denne meddelelse igen",
                "Sprog", "OK", "Annuller");
            // "Använd alltid det valda språket" lands at 32 and "Välj språk" at 34. Index 33, the
            // restart note between them, stays English.
            LanguageSV = Translate(
                "Om", "Köp den fullständiga versionen", "Betygsätt appen",
                "Skicka feedback", "Inställningar", "Använd alltid det valda språket", "Välj språk",
                "En ny version finns. Uppdatera nu?", "Denna version: ", "Tillgänglig version: ",
                "Gillar du appen? Betygsätt den gärna i butiken.",
                "Den fullständiga versionen har ingen reklam. Skaffa den nu?",
                "Visa inte detta meddelande igen", "Språk", "OK", "Avbryt");
            // Index 105, the Norwegian (Bokmål) entry in English, is overwritten by the name loop
            // in Translate, not by these arguments.
            LanguageNB_NO = Translate(
                "Om", "Kjøp fullversjonen", "Vurder denne appen",
                "Send tilbakemelding", "Innstillinger", "Bruk alltid valgt språk", "Velg språk",
                "En ny versjon er tilgjengelig. Oppdatere nå?", "Denne versjonen: ",
                "Tilgjengelig versjon: ",
                "Liker du denne appen? Gi den gjerne en vurdering i butikken.",
                "Fullversjonen har ingen reklame. Vil du hente den nå?",
                "Ikke vis denne meldingen igjen", "Språk", "OK", "Avbryt");
            // "Peruuta" fills 76, the Cancel text, while 74 keeps "OK", the same as English.
            LanguageFI = Translate(
                "Tietoja", "Osta täysversio", "Arvioi tämä sovellus",
                "Lähetä palautetta", "Asetukset", "Käytä aina valittua kieltä", "Valitse kieli",
                "Uusi versio on saatavilla. Päivitetäänkö nyt?", "Tämä versio: ",
                "Saatavilla oleva versio: ", "Pidätkö sovelluksesta? Arvioi se kaupassa.",
                "Täysversiossa ei ole mainoksia. Hankitaanko se nyt?",
                "Älä näytä tätä viestiä uudelleen", "Kieli", "OK", "Peruuta");
            // Built from its own clone of LanguageEN, separate from the Slovak table that follows.
            LanguageCS = Translate(
                "O aplikaci", "Koupit plnou verzi", "Ohodnotit aplikaci",
                "Odeslat zpětnou vazbu", "Nastavení", "Vždy používat zvolený jazyk", "Vybrat jazyk",
                "Je k dispozici nová verze. Aktualizovat nyní?", "Tato verze: ", "Dostupná verze: ",
                "Líbí se vám tato aplikace? Ohodnoťte ji prosím v obchodě.",
                "Plná verze je bez reklam. Získat ji nyní?", "Tuto zprávu již nezobrazovat", "Jazyk",
                "OK", "Zrušit");
            // The fourth argument lands at 7, the feedback text, and the fifth at 23, the settings
            // title, following the slot order.
            LanguageSK = Translate(
                "O aplikácii", "Kúpiť plnú verziu", "Ohodnotiť aplikáciu",
                "Odoslať spätnú väzbu", "Nastavenia", "Vždy používať zvolený jazyk", "Vybrať jazyk",
                "Je dostupná nová verzia. Aktualizovať teraz?", "Táto verzia: ", "Dostupná verzia: ",
                "Páči sa vám táto aplikácia? Ohodnoťte ju, prosím, v obchode.",
                "Plná verzia je bez reklám. Získať ju teraz?", "Túto správu už nezobrazovať", "Jazyk",
                "OK", "Zrušiť");
            // Entries outside s_TranslatedIndexes, such as the trial texts at 46 to 51, keep their
            // English wording in this table.
            LanguagePL = Translate(
                "O aplikacji", "Kup pełną wersję", "Oceń tę aplikację",
                "Wyślij opinię", "Ustawienia", "Zawsze używaj wybranego języka", "Wybierz język",
                "Dostępna jest nowa wersja. Zaktualizować teraz?", "Ta wersja: ", "Dostępna wersja: ",
                "Podoba Ci się ta aplikacja? Oceń ją w sklepie.",
                "Pełna wersja nie ma reklam. Pobrać ją teraz?", "Nie pokazuj więcej tego komunikatu",
                "Język", "OK", "Anuluj");
            // The version label at 56, "Ez a verzió: ", keeps the English trailing space, and
            // "Mégse" fills 76.
            LanguageHU = Translate(
                "Névjegy", "Teljes verzió megvásárlása", "Alkalmazás értékelése",
                "Visszajelzés küldése", "Beállítások",
                "Mindig a kiválasztott nyelv használata", "Nyelv kiválasztása",
                "Új verzió érhető el. Frissíti most?", "Ez a verzió: ", "Elérhető verzió: ",
                "Tetszik az alkalmazás? Kérjük, értékelje az áruházban.",
                "A teljes verzió reklámmentes. Megszerzi most?", "Ne jelenjen meg többé ez az üzenet",
                "Nyelv", "OK", "Mégse");
            // The texts contain Romanian letters such as ș and ă, so the source must stay in an
            // encoding that holds them, as must every non-Latin table below.
            LanguageRO = Translate(
                "Despre", "Cumpără versiunea completă", "Evaluează aplicația",
                "Trimite feedback", "Setări",
                "Folosește mereu limba selectată", "Selectează limba",
                "Este disponibilă o versiune nouă. Actualizezi acum?", "Această versiune: ",
                "Versiune disponibilă: ", "Îți place aplicația? Te rugăm să o evaluezi în magazin.",
                "Versiunea completă nu are reclame. O obții acum?", "Nu mai afișa acest mesaj", "Limbă",
                "OK", "Anulează");
            // The update question at 55 ends in ";", the form of the Greek question mark.
            LanguageEL = Translate(
                "Σχετικά", "Αγορά πλήρους έκδοσης", "Αξιολογήστε την εφαρμογή",
                "Αποστολή σχολίων", "Ρυθμίσεις",
                "Να χρησιμοποιείται πάντα η επιλεγμένη γλώσσα", "Επιλογή γλώσσας",
                "Υπάρχει νέα έκδοση. Ενημέρωση τώρα;", "Αυτή η έκδοση: ", "Διαθέσιμη έκδοση: ",
                "Σας αρέσει η εφαρμογή; Αξιολογήστε την στο κατάστημα.",
                "Η πλήρης έκδοση δεν έχει διαφημίσεις. Θέλετε να την αποκτήσετε τώρα;",
                "Να μην εμφανιστεί ξανά αυτό το μήνυμα", "Γλώσσα", "OK", "Άκυρο");
            // "Отмена" fills 76, while 74 keeps the Latin "OK".
            LanguageRU = Translate(
                "О программе", "Купить полную версию", "Оценить приложение",
                "Отправить отзыв", "Настройки", "Всегда использовать выбранный язык", "Выбрать язык",
                "Доступна новая версия. Обновить сейчас?", "Эта версия: ", "Доступная версия: ",
                "Вам нравится это приложение? Пожалуйста, оцените его в магазине.",
                "В полной версии нет рекламы. Получить её сейчас?",
                "Больше не показывать это сообщение", "Язык", "OK", "Отмена");
            // "Мова" fills 71, the Language heading, separate from the Russian "Язык" in the table
            // above.
            LanguageUK = Translate(
                "Про програму", "Купити повну версію", "Оцінити застосунок",
                "Надіслати відгук", "Налаштування", "Завжди використовувати вибрану мову",
                "Вибрати мову", "Доступна нова версія. Оновити зараз?", "Ця версія: ",
                "Доступна версія: ",
                "Вам подобається цей застосунок? Будь ласка, оцініть його в магазині.",
                "У повній версії немає реклами. Отримати її зараз?",
                "Більше не показувати це повідомлення", "Мова", "OK", "Скасувати");
            // "Език" fills 71 and "Отказ" fills 76, and the version labels keep their trailing
            // space.
            LanguageBG = Translate(
                "Относно", "Купете пълната версия", "Оценете приложението",
                "Изпратете отзив", "Настройки", "Винаги използвай избрания език", "Изберете език",
                "Налична е нова версия. Да се обнови ли сега?", "Тази версия: ", "Налична версия: ",
                "Харесва ли ви приложението? Моля, оценете го в магазина.",
                "Пълната версия е без реклами. Искате ли да я вземете сега?",
                "Не показвай повече това съобщение", "Език", "OK", "Отказ");
            // "Tamam" replaces OK at 74, one of the few tables that translates that slot.
            LanguageTR = Translate(
                "Hakkında", "Tam sürümü satın al", "Bu uygulamayı değerlendir",
                "Geri bildirim gönder", "Ayarlar", "Seçilen dili her zaman kullan", "Dil seçin",
                "Yeni bir sürüm mevcut. Şimdi güncellensin mi?", "Bu sürüm: ", "Yeni sürüm: ",
                "Bu uygulamayı beğendiniz mi? Lütfen mağazada değerlendirin.",
                "Tam sürümde reklam yok. Şimdi almak ister misiniz?", "Bu mesajı bir daha gösterme",
                "Dil", "Tamam", "İptal");
            // "Batal" fills 76 here and in the Malay table below, but the two tables remain
            // separate arrays.
            LanguageID = Translate(
                "Tentang", "Beli versi lengkap", "Beri nilai aplikasi ini",
                "Kirim masukan", "Pengaturan", "Selalu gunakan bahasa yang dipilih", "Pilih bahasa",
                "Versi baru tersedia. Perbarui sekarang?", "Versi ini: ", "Versi tersedia: ",
                "Suka aplikasi ini? Silakan beri nilai di toko.",
                "Versi lengkap tanpa iklan. Dapatkan sekarang?", "Jangan tampilkan pesan ini lagi",
                "Bahasa", "OK", "Batal");
            // The seventh argument, "Pilih bahasa", lands at 34, the language selection title.
            LanguageMS = Translate(
                "Perihal", "Beli versi penuh", "Nilai aplikasi ini",
                "Hantar maklum balas", "Tetapan", "Sentiasa gunakan bahasa yang dipilih",
                "Pilih bahasa", "Versi baharu tersedia. Kemas kini sekarang?", "Versi ini: ",
                "Versi tersedia: ", "Suka aplikasi ini? Sila nilai di kedai.",
                "Versi penuh tiada iklan. Dapatkan sekarang?", "Jangan tunjukkan mesej ini lagi",
                "Bahasa", "OK", "Batal");
            // The tenth argument, "Phiên bản mới: ", lands at 57 with its trailing space.
            LanguageVI = Translate(
                "Giới thiệu", "Mua bản đầy đủ", "Đánh giá ứng dụng",
                "Gửi phản hồi", "Cài đặt", "Luôn dùng ngôn ngữ đã chọn", "Chọn ngôn ngữ",
                "Đã có phiên bản mới. Cập nhật ngay?", "Phiên bản này: ", "Phiên bản mới: ",
                "Bạn thích ứng dụng này? Hãy đánh giá trong cửa hàng.",
                "Bản đầy đủ không có quảng cáo. Tải ngay?", "Không hiện lại thông báo này", "Ngôn ngữ",
                "OK", "Hủy");
            // The update question at 55 carries no question mark, and "ตกลง" fills 74.
            LanguageTH = Translate(
                "เกี่ยวกับ", "ซื้อเวอร์ชันเต็ม", "ให้คะแนนแอปนี้", "ส่งความคิดเห็น",
                "การตั้งค่า", "ใช้ภาษาที่เลือกเสมอ", "เลือกภาษา", "มีเวอร์ชันใหม่ อัปเดตตอนนี้หรือไม่",
                "เวอร์ชันนี้: ", "เวอร์ชันใหม่: ", "ชอบแอปนี้ไหม โปรดให้คะแนนในร้านค้า",
                "เวอร์ชันเต็มไม่มีโฆษณา รับตอนนี้หรือไม่", "ไม่ต้องแสดงข้อความนี้อีก", "ภาษา",
                "ตกลง", "ยกเลิก");
            // The version labels at 56 and 57 keep a trailing ": ", and "موافق" fills 74.
            LanguageAR = Translate(
                "حول", "شراء الإصدار الكامل", "قيّم هذا التطبيق", "إرسال ملاحظات",
                "الإعدادات", "استخدام اللغة المحددة دائمًا", "اختيار اللغة",
                "يتوفر إصدار جديد. هل تريد التحديث الآن؟", "هذا الإصدار: ", "الإصدار المتوفر: ",
                "هل يعجبك هذا التطبيق؟ يرجى تقييمه في المتجر.",
                "الإصدار الكامل بدون إعلانات. هل تريد الحصول عليه الآن؟",
                "لا تعرض هذه الرسالة مرة أخرى", "اللغة", "موافق", "إلغاء");
            // The rating request at 61 ends with "।". Hindi's own name entry is 125, the one
            // outside the run from 89 to 118.
            LanguageHI = Translate(
                "परिचय", "पूर्ण संस्करण खरीदें", "इस ऐप को रेट करें", "फ़ीडबैक भेजें",
                "सेटिंग्स", "हमेशा चुनी गई भाषा का उपयोग करें", "भाषा चुनें",
                "नया संस्करण उपलब्ध है। अभी अपडेट करें?", "यह संस्करण: ", "उपलब्ध संस्करण: ",
                "क्या आपको यह ऐप पसंद है? कृपया स्टोर में इसे रेट करें।",
                "पूर्ण संस्करण में कोई विज्ञापन नहीं है। अभी प्राप्त करें?", "यह संदेश फिर से न दिखाएँ",
                "भाषा", "ठीक है", "रद्द करें");
            // The version labels keep an ASCII ": " and 74 keeps "OK", while the questions use the
            // full-width "？".
            LanguageJA = Translate(
                "このアプリについて", "完全版を購入", "このアプリを評価", "フィードバックを送信", "設定", "選択した言語を常に使用する",
                "言語を選択", "新しいバージョンがあります。今すぐ更新しますか？", "このバージョン: ", "最新バージョン: ",
                "このアプリを気に入っていただけましたか？ストアで評価してください。", "完全版には広告がありません。今すぐ入手しますか？", "今後このメッセージを表示しない",
                "言語", "OK", "キャンセル");
            // "확인" fills 74 and "취소" fills 76.
            LanguageKO = Translate(
                "정보", "정식 버전 구매", "이 앱 평가하기", "의견 보내기", "설정", "선택한 언어 항상 사용", "언어 선택",
                "새 버전이 있습니다. 지금 업데이트할까요?", "현재 버전: ", "새 버전: ", "이 앱이 마음에 드시나요? 스토어에서 평가해 주세요.",
                "정식 버전에는 광고가 없습니다. 지금 받으시겠습니까?", "이 메시지를 다시 표시하지 않음", "언어", "확인", "취소");
            // The version labels at 56 and 57 end in the full-width "：" with no space, unlike most
            // tables. "确定" fills 74.
            LanguageZH_CN = Translate(
                "关于", "购买完整版", "为此应用评分", "发送反馈", "设置", "始终使用所选语言", "选择语言", "有新版本可用。现在更新吗？",
                "当前版本：", "可用版本：", "喜欢这个应用吗？请在商店中为它评分。", "完整版没有广告。现在获取吗？", "不再显示此消息", "语言",
                "确定", "取消");
            // Uses the same slots as the simplified table. "確定" fills 74 and "取消" fills 76, stored
            // in a separate array.
            LanguageZH_TW = Translate(
                "關於", "購買完整版", "為此應用程式評分", "傳送意見回饋", "設定", "一律使用所選語言", "選擇語言",
                "有新版本可用。現在更新嗎？", "目前版本：", "可用版本：", "喜歡這個應用程式嗎？請在商店中為它評分。", "完整版沒有廣告。現在取得嗎？", "不再顯示此訊息",
                "語言", "確定", "取消");

            // Runs only after every language table is assigned, and is given the CommonText type
            // together with Keys.
            FillKeys(typeof(CommonText), Keys);
        }

        /// <summary>
        /// A copy of LanguageEN with a_Texts set at s_TranslatedIndexes.
        /// The language names become the native ones of OriginalLanguages, as the language list shows
        /// them; Language_EN to Language_UK sit at 89 to 118 in LanguageCodes order, Language_HI at 125.
        /// </summary>
        static string[] Translate(params string[] a_Texts)
        {
            // Clone returns a new array, so writing into l_Table leaves LanguageEN and every other
            // table unchanged. The strings are shared, which does no harm because strings cannot
            // change.
            string[] l_Table = (string[])LanguageEN.Clone();
            // The loop follows a_Texts.Length. Fewer texts leave the last slots in English, while
            // more than the 16 entries of s_TranslatedIndexes would throw
            // IndexOutOfRangeException.
            for (int ii = 0; ii < a_Texts.Length; ii++)
            {
                // Slot ii maps to index s_TranslatedIndexes[ii]: slot 0 to 0, slot 4 to 23, slot 7
                // to 55, slot 15 to 76.
                l_Table[s_TranslatedIndexes[ii]] = a_Texts[ii];
            }
            // A new TextInstanceBase is created on each call, and only its OriginalLanguages list
            // is read.
            List<string> l_Names = new TextInstanceBase().OriginalLanguages;
            for (int ii = 0; ii < l_Names.Count; ii++)
            {
                // Positions 0 to 29 map to 89 to 118 (0 to 89, 29 to 118). Position 30 and any
                // later one go to 125, so the last of them is kept. These writes come after the
                // translated texts, but none of s_TranslatedIndexes falls in 89 to 118 or at 125,
                // so the two loops never overlap.
                l_Table[ii < 30 ? 89 + ii : 125] = l_Names[ii];
            }
            return l_Table;
        }
    }
}
