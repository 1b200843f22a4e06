/*
 * Builds every language table once, in the static constructor. LanguageEN is written out in full.
 * Each other table comes from Translate, which clones LanguageEN and overwrites the twelve indexes
 * in s_TranslatedIndexes with its arguments, in order. Keys is filled last. A table therefore
 * differs from LanguageEN only at those twelve indexes, so a new text added to LanguageEN shows in
 * English in every other table. To translate it, its index must join s_TranslatedIndexes and every
 * Translate call needs one more argument at the matching position.
 */
using System.Collections.Generic;

namespace App.Resource
{
    /// <summary>
    /// Generated part: fills the language tables and Keys. LanguageEN holds every text; every other
    /// table starts as its copy and carries the translation of the texts the screens and popups show.
    /// </summary>
    public partial class AppText
    {
        /// <summary>
        /// Indexes translated in every language, in the order Translate takes them:
        /// AppDescription1Android, AppDescription2Android, PivotItemStatus, StatusChecking,
        /// StatusNoInternet, StatusLowSpeed, StatusAllAvailable, StatusButtonRescan, OwnIpMessage,
        /// DnsMessage, HttpMessage, HttpsMessage.
        /// </summary>
        static readonly int[] s_TranslatedIndexes = { 13, 14, 16, 20, 23, 24, 25, 56, 135, 137, 139, 141 };

        /// <summary>
        /// Static field initializers run before this body, so s_TranslatedIndexes is already set
        /// when the Translate calls below read it. The body runs once, before AppText is first
        /// used.
        /// </summary>
        static AppText()
        {
            // Created empty here and handed to FillKeys only at the end, after every table exists.
            Keys = new SortedDictionary<string, int>();
            // Every Translate call clones this array, so it must be assigned before the first of
            // them. The "// 0", "// 10" markers count entries: the entry after "// 130" is index
            // 130, and index 142 is the last, 143 entries in all. Inserting an entry anywhere
            // shifts every later index, and s_TranslatedIndexes would then point at other texts.
            LanguageEN = new string[]
            {
                // 0
                "Net Check",
                "Net Check for Android",
                "internet check",
                "network status",
                "wifi",
                "mobile data",
                "dns",
                "Net Check shows whether your phone has a working internet connection.",
                "It checks the network link, DNS, HTTP and HTTPS and shows your own public IP address.",
                "Free version: bug fixes and improvements.",
                // 10
                "Free version: bug fixes and Windows Phone 8 support.",
                "Full version: bug fixes and improvements.",
                "Full version: bug fixes and Windows Phone 8 support.",
                "Checks whether your internet works: the Wi-Fi or mobile link, DNS, HTTP, HTTPS and your own public IP address.",
                "Shows the Wi-Fi name, speed and IP address, or the mobile operator and network type (2G, 3G, 4G).",
                "You are using the latest version.",
                "Status",
                "Speed",
                "Log",
                "Activity",
                // 20
                "Checking...",
                "No HTTP connection",
                "No HTTPS connection",
                "No internet connection",
                "Internet is slow",
                "Internet is available",
                "Mobile network connected",
                "Mobile network lost",
                "Mobile speed",
                "Mobile network",
                // 30
                "Interface",
                "Operator",
                "Technology",
                "No mobile network",
                "Network type",
                "No internet",
                "Internet via",
                "Internet via Wi-Fi",
                "Internet via PC (Zune)",
                "Internet via network cable",
                // 40
                "Connected to PC",
                "Disconnected from PC",
                "Wi-Fi connected",
                "Wi-Fi disconnected",
                "Wi-Fi speed",
                "Wi-Fi network",
                "Your own host name could not be resolved.",
                "Web pages cannot be loaded over HTTP. You may have to sign in to the network in your browser first.",
                "No HTTP",
                "Open browser",
                // 50
                "Secure web pages cannot be loaded over HTTPS. The network may block encrypted connections.",
                "No HTTPS",
                "Wi-Fi is connected but not used for the internet.",
                "Help",
                "Speed test",
                "Log data",
                "Rescan",
                "Start",
                "Stop",
                "Log results",
                // 60
                "Download",
                "Upload",
                "Tap Start to run the speed test.",
                "Download finished, testing upload...",
                "Tap Stop to end the speed test.",
                "Network changed",
                "The network changed during the speed test. Please run it again.",
                "The speed test needs an internet connection.",
                "The speed test uses data traffic. Mobile data may cost money.",
                "Connecting...",
                // 70
                "Enable the speed test in the settings first.",
                "Average",
                "Maximum",
                "The activity log was copied.",
                "The activity log was sent.",
                "The activity log could not be sent.",
                "Send activity log",
                "Do you want to send the activity log by email?",
                "Activity log",
                "Send log",
                // 80
                "Do you want to send the log by email?",
                "Delete this entry?",
                "Delete all entries?",
                "The log was copied.",
                "The log is empty.",
                "The log was sent.",
                "The log could not be sent.",
                "Network log",
                "No entries",
                "Speed test result",
                // 90
                "Network status",
                "Status: ",
                "Speed: ",
                "Date",
                "Time",
                "Internet source",
                "Download: ",
                "Max. download: ",
                "Upload: ",
                "Max. upload: ",
                // 100
                "No connection",
                "Mobile",
                "Wi-Fi name",
                "Wi-Fi link speed",
                "Mobile description",
                "Mobile operator",
                "Mobile network name",
                "Own IP: ",
                "Response time",
                "Local IP",
                // 110
                "Delete",
                "Email",
                "Copy",
                "Log check timings",
                "Service source",
                "Timing calculation",
                "One check",
                "Best of 2 checks",
                "Best of 3 checks",
                "Average of 2 checks",
                // 120
                "Average of 3 checks",
                "Timeout",
                "5 seconds",
                "10 seconds",
                "15 seconds",
                "20 seconds",
                "Speed unit",
                "Some texts change only after the app is restarted.",
                "Connection lost",
                "The connection broke during the speed test. Please check your network and try again.",
                // 130
                "PC connection",
                "Your phone uses the internet connection of the PC it is connected to.",
                "Wired connection",
                "Your phone uses a wired network connection.",
                "Own IP address",
                "Your public IP address and host name, as seen from the internet.",
                "DNS",
                "DNS turns web addresses into IP addresses. Shows whether this works and how long it takes.",
                "HTTP",
                "Loads a small file from a web server over HTTP and shows how long it takes.",
                // 140
                "HTTPS",
                "Loads a small file over an encrypted HTTPS connection and shows how long it takes.",
                "The speed test is not available."
            };
            // Twelve texts, one per entry of s_TranslatedIndexes and in the same order. The first
            // goes to index 13 and the last to 141. Entries such as 15, "You are using the latest
            // version.", are not in that list and stay in English in this table.
            LanguageDE = Translate(
                "Prüft, ob Ihr Internet funktioniert: WLAN- oder Mobilverbindung, DNS, HTTP, HTTPS und Ihre öffentliche IP-Adresse.",
                "Zeigt WLAN-Name, Geschwindigkeit und IP-Adresse oder Mobilfunkanbieter und Netztyp (2G, 3G, 4G).",
                "Status", "Wird geprüft...", "Keine Internetverbindung", "Internet ist langsam",
                "Internet ist verfügbar", "Erneut prüfen",
                "Ihre öffentliche IP-Adresse und Ihr Hostname, wie sie im Internet gesehen werden.",
                "DNS wandelt Webadressen in IP-Adressen um. Zeigt, ob das funktioniert und wie lange es dauert.",
                "Lädt eine kleine Datei per HTTP von einem Webserver und zeigt, wie lange das dauert.",
                "Lädt eine kleine Datei über eine verschlüsselte HTTPS-Verbindung und zeigt, wie lange das dauert.");
            // The second argument (ii = 1) lands at s_TranslatedIndexes[1] = 14. Indexes 7 and 8,
            // the longer texts that begin "Net Check shows" and "It checks", are not in
            // s_TranslatedIndexes and keep LanguageEN's strings.
            LanguageFR = Translate(
                "Vérifie si votre Internet fonctionne : liaison Wi-Fi ou mobile, DNS, HTTP, HTTPS et votre adresse IP publique.",
                "Affiche le nom du Wi-Fi, le débit et l'adresse IP, ou l'opérateur mobile et le type de réseau (2G, 3G, 4G).",
                "État", "Vérification...", "Pas de connexion Internet", "Connexion Internet lente",
                "Internet disponible", "Revérifier",
                "Votre adresse IP publique et votre nom d'hôte, tels que vus depuis Internet.",
                "Le DNS convertit les adresses web en adresses IP. Indique si cela fonctionne et combien de temps cela prend.",
                "Charge un petit fichier depuis un serveur web via HTTP et indique le temps nécessaire.",
                "Charge un petit fichier via une connexion HTTPS chiffrée et indique le temps nécessaire.");
            // "Estado" is argument 2 and goes to index 16, replacing "Status". The entries right
            // after it, 17 to 19 ("Speed", "Log", "Activity"), are untouched and remain
            // LanguageEN's strings.
            LanguageES = Translate(
                "Comprueba si tu Internet funciona: conexión Wi-Fi o móvil, DNS, HTTP, HTTPS y tu dirección IP pública.",
                "Muestra el nombre de la Wi-Fi, la velocidad y la dirección IP, o el operador móvil y el tipo de red (2G, 3G, 4G).",
                "Estado", "Comprobando...", "Sin conexión a Internet", "Conexión a Internet lenta",
                "Internet disponible", "Volver a comprobar",
                "Tu dirección IP pública y tu nombre de host, tal como se ven desde Internet.",
                "El DNS convierte direcciones web en direcciones IP. Muestra si funciona y cuánto tarda.",
                "Descarga un archivo pequeño de un servidor web por HTTP y muestra cuánto tarda.",
                "Descarga un archivo pequeño por una conexión HTTPS cifrada y muestra cuánto tarda.");
            // Argument 3 maps to index 20, "Checking...". Indexes 21 and 22 (the HTTP and HTTPS
            // connection texts) are skipped by s_TranslatedIndexes, so argument 4 lands at 23, not
            // 21.
            LanguageIT = Translate(
                "Verifica se Internet funziona: connessione Wi-Fi o mobile, DNS, HTTP, HTTPS e il tuo indirizzo IP pubblico.",
                "Mostra il nome della rete Wi-Fi, la velocità e l'indirizzo IP, oppure l'operatore mobile e il tipo di rete (2G, 3G, 4G).",
                "Stato", "Verifica in corso...", "Nessuna connessione Internet",
                "Connessione Internet lenta", "Internet disponibile", "Ricontrolla",
                "Il tuo indirizzo IP pubblico e il nome host, come visti da Internet.",
                "Il DNS converte gli indirizzi web in indirizzi IP. Mostra se funziona e quanto tempo richiede.",
                "Scarica un piccolo file da un server web tramite HTTP e mostra quanto tempo richiede.",
                "Scarica un piccolo file tramite una connessione HTTPS cifrata e mostra quanto tempo richiede.");
            // Indexes 23, 24 and 25 follow each other in s_TranslatedIndexes, so arguments 4, 5
            // and 6 must keep the order no connection, slow, available. Translate places texts by
            // position only, so swapping two would swap the stored texts without any error.
            LanguagePT = Translate(
                "Verifica se sua internet funciona: conexão Wi-Fi ou móvel, DNS, HTTP, HTTPS e seu endereço IP público.",
                "Mostra o nome da rede Wi-Fi, a velocidade e o endereço IP, ou a operadora móvel e o tipo de rede (2G, 3G, 4G).",
                "Status", "Verificando...", "Sem conexão com a internet", "A internet está lenta",
                "A internet está disponível", "Verificar de novo",
                "Seu endereço IP público e nome de host, como vistos pela internet.",
                "O DNS converte endereços da web em endereços IP. Mostra se isso funciona e quanto tempo leva.",
                "Baixa um arquivo pequeno de um servidor web via HTTP e mostra quanto tempo leva.",
                "Baixa um arquivo pequeno por uma conexão HTTPS criptografada e mostra quanto tempo leva.");
            // Argument 5, "Internet is traag", goes to 24. Everything from 26 to 55, for example
            // "Mobile network connected" at 26 or "Help" at 53, keeps the English text in this
            // table.
            LanguageNL = Translate(
                "Controleert of je internet werkt: wifi- of mobiele verbinding, DNS, HTTP, HTTPS en je openbare IP-adres.",
                "Toont de wifinaam, snelheid en het IP-adres, of de mobiele provider en het netwerktype (2G, 3G, 4G).",
                "Status", "Controleren...", "Geen internetverbinding", "Internet is traag",
                "Internet is beschikbaar", "Opnieuw controleren",
                "Je openbare IP-adres en hostnaam, zoals het internet ze ziet.",
                "DNS zet webadressen om in IP-adressen. Toont of dat werkt en hoe lang het duurt.",
                "Laadt een klein bestand van een webserver via HTTP en toont hoe lang dat duurt.",
                "Laadt een klein bestand via een versleutelde HTTPS-verbinding en toont hoe lang dat duurt.");
            // Argument 6 goes to 25. Argument 7, "Tjek igen", then jumps to 56, "Rescan", because
            // s_TranslatedIndexes has no entry between 25 and 56.
            LanguageDA = Translate(
                "Tjekker, om dit internet virker: Wi-Fi- eller mobilforbindelse, DNS, HTTP, HTTPS og din offentlige IP-adresse.",
                "Viser Wi-Fi-navn, hastighed og IP-adresse eller mobiloperatør og netværkstype (2G, 3G, 4G).",
                "Status", "Tjekker...", "Ingen internetforbindelse", "Internettet er langsomt",
                "Internettet er tilgængeligt", "Tjek igen",
                "Din offentlige IP-adresse og dit værtsnavn, som internettet ser dem.",
                "DNS oversætter webadresser til IP-adresser. Viser, om det virker, og hvor lang tid det tager.",
                "Henter en lille fil fra en webserver via HTTP og viser, hvor lang tid det tager.",
                "Henter en lille fil via en krypteret HTTPS-forbindelse og viser, hvor lang tid det tager.");
            // Argument 7 lands at 56. "Start" and "Stop" at 57 and 58 stay in English, as does
            // every text from 57 up to 134.
            LanguageSV = Translate(
                "Kontrollerar om ditt internet fungerar: Wi-Fi- eller mobilanslutning, DNS, HTTP, HTTPS och din publika IP-adress.",
                "Visar Wi-Fi-namn, hastighet och IP-adress, eller mobiloperatör och nätverkstyp (2G, 3G, 4G).",
                "Status", "Kontrollerar...", "Ingen internetanslutning", "Internet är långsamt",
                "Internet är tillgängligt", "Kontrollera igen",
                "Din publika IP-adress och ditt värdnamn, som de syns från internet.",
                "DNS översätter webbadresser till IP-adresser. Visar om det fungerar och hur lång tid det tar.",
                "Hämtar en liten fil från en webbserver via HTTP och visar hur lång tid det tar.",
                "Hämtar en liten fil via en krypterad HTTPS-anslutning och visar hur lång tid det tar.");
            // Argument 8 goes to 135, the text after "Own IP address". That entry itself, at 134,
            // is not in s_TranslatedIndexes and keeps its English string in this table.
            LanguageNB_NO = Translate(
                "Sjekker om internett virker: Wi-Fi- eller mobilforbindelse, DNS, HTTP, HTTPS og din offentlige IP-adresse.",
                "Viser Wi-Fi-navn, hastighet og IP-adresse, eller mobiloperatør og nettverkstype (2G, 3G, 4G).",
                "Status", "Sjekker...", "Ingen internettforbindelse", "Internett er tregt",
                "Internett er tilgjengelig", "Sjekk på nytt",
                "Din offentlige IP-adresse og ditt vertsnavn, slik internett ser dem.",
                "DNS gjør om nettadresser til IP-adresser. Viser om det virker og hvor lang tid det tar.",
                "Laster ned en liten fil fra en webserver via HTTP og viser hvor lang tid det tar.",
                "Laster ned en liten fil via en kryptert HTTPS-forbindelse og viser hvor lang tid det tar.");
            // Argument 9 goes to 137. As with the neighbouring entries, only the longer
            // description is replaced; the short "DNS" at 136 keeps LanguageEN's text.
            LanguageFI = Translate(
                "Tarkistaa, toimiiko internet: Wi-Fi- tai mobiiliyhteys, DNS, HTTP, HTTPS ja julkinen IP-osoitteesi.",
                "Näyttää Wi-Fi-verkon nimen, nopeuden ja IP-osoitteen tai mobiilioperaattorin ja verkkotyypin (2G, 3G, 4G).",
                "Tila", "Tarkistetaan...", "Ei internetyhteyttä", "Internet on hidas",
                "Internet on käytettävissä", "Tarkista uudelleen",
                "Julkinen IP-osoitteesi ja isäntänimesi sellaisina kuin internet ne näkee.",
                "DNS muuntaa verkko-osoitteet IP-osoitteiksi. Näyttää, toimiiko se ja kauanko se kestää.",
                "Lataa pienen tiedoston verkkopalvelimelta HTTP:n kautta ja näyttää, kauanko se kestää.",
                "Lataa pienen tiedoston salatun HTTPS-yhteyden kautta ja näyttää, kauanko se kestää.");
            // Argument 10 lands at 139 and argument 11 at 141, while 138 and 140 keep "HTTP" and
            // "HTTPS" from LanguageEN.
            LanguageCS = Translate(
                "Ověří, zda funguje internet: připojení Wi-Fi nebo mobilní sítě, DNS, HTTP, HTTPS a vaši veřejnou IP adresu.",
                "Zobrazí název Wi-Fi, rychlost a IP adresu, nebo mobilního operátora a typ sítě (2G, 3G, 4G).",
                "Stav", "Probíhá kontrola...", "Žádné připojení k internetu", "Internet je pomalý",
                "Internet je dostupný", "Znovu zkontrolovat",
                "Vaše veřejná IP adresa a název hostitele, jak je vidí internet.",
                "DNS převádí webové adresy na IP adresy. Ukazuje, zda to funguje a jak dlouho to trvá.",
                "Stáhne malý soubor z webového serveru přes HTTP a ukáže, jak dlouho to trvá.",
                "Stáhne malý soubor přes šifrované spojení HTTPS a ukáže, jak dlouho to trvá.");
            // Argument 11, the last, fills 141. Index 142, "The speed test is not available.",
            // lies past the last entry of s_TranslatedIndexes and stays in English in every table
            // built here.
            LanguageSK = Translate(
                "Overí, či funguje internet: pripojenie Wi-Fi alebo mobilnej siete, DNS, HTTP, HTTPS a vašu verejnú IP adresu.",
                "Zobrazí názov Wi-Fi, rýchlosť a IP adresu alebo mobilného operátora a typ siete (2G, 3G, 4G).",
                "Stav", "Prebieha kontrola...", "Žiadne pripojenie k internetu", "Internet je pomalý",
                "Internet je dostupný", "Znova skontrolovať",
                "Vaša verejná IP adresa a názov hostiteľa, ako ich vidí internet.",
                "DNS prevádza webové adresy na IP adresy. Ukazuje, či to funguje a ako dlho to trvá.",
                "Stiahne malý súbor z webového servera cez HTTP a ukáže, ako dlho to trvá.",
                "Stiahne malý súbor cez šifrované spojenie HTTPS a ukáže, ako dlho to trvá.");
            // Clone keeps LanguageEN's length, so this table, like every other from Translate, has
            // 143 entries. Any index valid for LanguageEN is valid here, whether its text was
            // replaced or not.
            LanguagePL = Translate(
                "Sprawdza, czy internet działa: połączenie Wi-Fi lub komórkowe, DNS, HTTP, HTTPS i Twój publiczny adres IP.",
                "Pokazuje nazwę sieci Wi-Fi, prędkość i adres IP albo operatora komórkowego i typ sieci (2G, 3G, 4G).",
                "Stan", "Sprawdzanie...", "Brak połączenia z internetem", "Internet jest wolny",
                "Internet jest dostępny", "Sprawdź ponownie",
                "Twój publiczny adres IP i nazwa hosta widziane z internetu.",
                "DNS zamienia adresy stron na adresy IP. Pokazuje, czy to działa i ile trwa.",
                "Pobiera mały plik z serwera WWW przez HTTP i pokazuje, ile to trwa.",
                "Pobiera mały plik przez szyfrowane połączenie HTTPS i pokazuje, ile to trwa.");
            // The tables assigned above are not changed by this one. Each Translate call clones
            // LanguageEN afresh, never an earlier language table, so the order of these
            // assignments matters only in that all must come after LanguageEN.
            LanguageHU = Translate(
                "Ellenőrzi, működik-e az internet: Wi-Fi- vagy mobilkapcsolat, DNS, HTTP, HTTPS és a nyilvános IP-címe.",
                "Megmutatja a Wi-Fi nevét, sebességét és IP-címét, vagy a mobilszolgáltatót és a hálózat típusát (2G, 3G, 4G).",
                "Állapot", "Ellenőrzés...", "Nincs internetkapcsolat", "Lassú az internet",
                "Az internet elérhető", "Újraellenőrzés",
                "Az Ön nyilvános IP-címe és gazdagépneve, ahogy az internet látja.",
                "A DNS a webcímeket IP-címekké alakítja. Megmutatja, működik-e, és mennyi ideig tart.",
                "Letölt egy kis fájlt egy webszerverről HTTP-n keresztül, és megmutatja, mennyi ideig tart.",
                "Letölt egy kis fájlt titkosított HTTPS-kapcsolaton keresztül, és megmutatja, mennyi ideig tart.");
            // Twelve arguments again. With only eleven, the loop would stop at a_Texts.Length and
            // slot 141 would keep the English text of the clone.
            LanguageRO = Translate(
                "Verifică dacă internetul funcționează: conexiunea Wi-Fi sau mobilă, DNS, HTTP, HTTPS și adresa ta IP publică.",
                "Afișează numele rețelei Wi-Fi, viteza și adresa IP sau operatorul mobil și tipul rețelei (2G, 3G, 4G).",
                "Stare", "Se verifică...", "Fără conexiune la internet", "Internetul este lent",
                "Internetul este disponibil", "Verifică din nou",
                "Adresa ta IP publică și numele gazdei, așa cum le vede internetul.",
                "DNS transformă adresele web în adrese IP. Arată dacă funcționează și cât durează.",
                "Descarcă un fișier mic de pe un server web prin HTTP și arată cât durează.",
                "Descarcă un fișier mic printr-o conexiune HTTPS criptată și arată cât durează.");
            // The line break after argument 4 means nothing to Translate, which sees one params
            // array. Arguments 5, 6 and 7 on the next line still go to 24, 25 and 56.
            LanguageEL = Translate(
                "Ελέγχει αν λειτουργεί το διαδίκτυο: σύνδεση Wi-Fi ή κινητής, DNS, HTTP, HTTPS και τη δημόσια διεύθυνση IP σας.",
                "Εμφανίζει το όνομα του Wi-Fi, την ταχύτητα και τη διεύθυνση IP ή τον πάροχο κινητής και τον τύπο δικτύου (2G, 3G, 4G).",
                "Κατάσταση", "Έλεγχος...", "Δεν υπάρχει σύνδεση στο διαδίκτυο",
                "Το διαδίκτυο είναι αργό", "Το διαδίκτυο είναι διαθέσιμο", "Νέος έλεγχος",
                "Η δημόσια διεύθυνση IP και το όνομα κεντρικού υπολογιστή σας, όπως φαίνονται από το διαδίκτυο.",
                "Το DNS μετατρέπει διευθύνσεις ιστού σε διευθύνσεις IP. Δείχνει αν λειτουργεί και πόσο διαρκεί.",
                "Κατεβάζει ένα μικρό αρχείο από διακομιστή ιστού μέσω HTTP και δείχνει πόσο διαρκεί.",
                "Κατεβάζει ένα μικρό αρχείο μέσω κρυπτογραφημένης σύνδεσης HTTPS και δείχνει πόσο διαρκεί.");
            // Entries 0 to 12, including "Net Check" at 0 and the version texts at 9 to 12, are
            // copied unchanged from LanguageEN. Only the twelve texts given here differ.
            LanguageRU = Translate(
                "Проверяет, работает ли интернет: подключение Wi-Fi или мобильной сети, DNS, HTTP, HTTPS и ваш внешний IP-адрес.",
                "Показывает имя сети Wi-Fi, скорость и IP-адрес или мобильного оператора и тип сети (2G, 3G, 4G).",
                "Статус", "Проверка...", "Нет подключения к интернету", "Интернет работает медленно",
                "Интернет доступен", "Проверить снова",
                "Ваш внешний IP-адрес и имя хоста, как их видит интернет.",
                "DNS преобразует веб-адреса в IP-адреса. Показывает, работает ли это и сколько времени занимает.",
                "Загружает небольшой файл с веб-сервера по HTTP и показывает, сколько времени это занимает.",
                "Загружает небольшой файл по зашифрованному соединению HTTPS и показывает, сколько времени это занимает.");
            // Arguments 0 and 1 are the two longer descriptions for indexes 13 and 14. They come
            // before the short "Status" text because s_TranslatedIndexes is sorted by index, not
            // by length or by where the texts appear.
            LanguageUK = Translate(
                "Перевіряє, чи працює інтернет: з'єднання Wi-Fi або мобільної мережі, DNS, HTTP, HTTPS і вашу зовнішню IP-адресу.",
                "Показує назву мережі Wi-Fi, швидкість і IP-адресу або мобільного оператора й тип мережі (2G, 3G, 4G).",
                "Стан", "Перевірка...", "Немає з'єднання з інтернетом", "Інтернет працює повільно",
                "Інтернет доступний", "Перевірити знову",
                "Ваша зовнішня IP-адреса та ім'я хоста, як їх бачить інтернет.",
                "DNS перетворює веб-адреси на IP-адреси. Показує, чи це працює і скільки часу займає.",
                "Завантажує невеликий файл з веб-сервера через HTTP і показує, скільки часу це займає.",
                "Завантажує невеликий файл через зашифроване з'єднання HTTPS і показує, скільки часу це займає.");
            // Argument 2 at index 16 replaces "Status". Index 91, "Status: " with a colon, is a
            // separate entry outside s_TranslatedIndexes and stays English.
            LanguageBG = Translate(
                "Проверява дали интернетът работи: Wi-Fi или мобилна връзка, DNS, HTTP, HTTPS и публичния ви IP адрес.",
                "Показва името на Wi-Fi мрежата, скоростта и IP адреса или мобилния оператор и типа мрежа (2G, 3G, 4G).",
                "Състояние", "Проверка...", "Няма връзка с интернет", "Интернетът е бавен",
                "Интернетът е наличен", "Нова проверка",
                "Вашият публичен IP адрес и име на хост, както ги вижда интернет.",
                "DNS превръща уеб адресите в IP адреси. Показва дали това работи и колко време отнема.",
                "Изтегля малък файл от уеб сървър по HTTP и показва колко време отнема.",
                "Изтегля малък файл по криптирана HTTPS връзка и показва колко време отнема.");
            // Argument 7 replaces index 56, which counts as 50 + 6 from the "// 50" marker in
            // LanguageEN, where "Rescan" sits.
            LanguageTR = Translate(
                "İnternetinizin çalışıp çalışmadığını denetler: Wi-Fi veya mobil bağlantı, DNS, HTTP, HTTPS ve genel IP adresiniz.",
                "Wi-Fi adını, hızını ve IP adresini ya da mobil operatörü ve ağ türünü (2G, 3G, 4G) gösterir.",
                "Durum", "Denetleniyor...", "İnternet bağlantısı yok", "İnternet yavaş",
                "İnternet kullanılabilir", "Yeniden tara",
                "İnternetten görüldüğü şekliyle genel IP adresiniz ve ana bilgisayar adınız.",
                "DNS, web adreslerini IP adreslerine çevirir. Bunun çalışıp çalışmadığını ve ne kadar sürdüğünü gösterir.",
                "Bir web sunucusundan HTTP üzerinden küçük bir dosya indirir ve ne kadar sürdüğünü gösterir.",
                "Şifreli bir HTTPS bağlantısı üzerinden küçük bir dosya indirir ve ne kadar sürdüğünü gösterir.");
            // Index 20, "Checking...", gets argument 3. Index 69, "Connecting...", looks alike but
            // is not in s_TranslatedIndexes and keeps its English text.
            LanguageID = Translate(
                "Memeriksa apakah internet Anda berfungsi: koneksi Wi-Fi atau seluler, DNS, HTTP, HTTPS, dan alamat IP publik Anda.",
                "Menampilkan nama Wi-Fi, kecepatan, dan alamat IP, atau operator seluler dan jenis jaringan (2G, 3G, 4G).",
                "Status", "Memeriksa...", "Tidak ada koneksi internet", "Internet lambat",
                "Internet tersedia", "Periksa ulang",
                "Alamat IP publik dan nama host Anda, seperti yang terlihat dari internet.",
                "DNS mengubah alamat web menjadi alamat IP. Menunjukkan apakah ini berfungsi dan berapa lama waktunya.",
                "Mengunduh file kecil dari server web melalui HTTP dan menunjukkan berapa lama waktunya.",
                "Mengunduh file kecil melalui koneksi HTTPS terenkripsi dan menunjukkan berapa lama waktunya.");
            // The resulting table mixes languages: index 25 holds argument 6, while index 37,
            // "Internet via Wi-Fi", still holds LanguageEN's string.
            LanguageMS = Translate(
                "Menyemak sama ada internet anda berfungsi: sambungan Wi-Fi atau mudah alih, DNS, HTTP, HTTPS dan alamat IP awam anda.",
                "Menunjukkan nama Wi-Fi, kelajuan dan alamat IP, atau pengendali mudah alih dan jenis rangkaian (2G, 3G, 4G).",
                "Status", "Menyemak...", "Tiada sambungan internet", "Internet perlahan",
                "Internet tersedia", "Semak semula",
                "Alamat IP awam dan nama hos anda, seperti yang dilihat dari internet.",
                "DNS menukar alamat web kepada alamat IP. Menunjukkan sama ada ia berfungsi dan berapa lama masa diambil.",
                "Memuat turun fail kecil daripada pelayan web melalui HTTP dan menunjukkan berapa lama masa diambil.",
                "Memuat turun fail kecil melalui sambungan HTTPS yang disulitkan dan menunjukkan berapa lama masa diambil.");
            // The four descriptions are arguments 8 to 11. They go to 135, 137, 139 and 141, every
            // second index, because the shorter entries between them are not in
            // s_TranslatedIndexes.
            LanguageVI = Translate(
                "Kiểm tra internet có hoạt động không: kết nối Wi-Fi hoặc di động, DNS, HTTP, HTTPS và địa chỉ IP công khai của bạn.",
                "Hiển thị tên Wi-Fi, tốc độ và địa chỉ IP, hoặc nhà mạng di động và loại mạng (2G, 3G, 4G).",
                "Trạng thái", "Đang kiểm tra...", "Không có kết nối internet", "Internet chậm",
                "Internet khả dụng", "Quét lại",
                "Địa chỉ IP công khai và tên máy chủ của bạn, như internet nhìn thấy.",
                "DNS chuyển địa chỉ web thành địa chỉ IP. Cho biết việc này có hoạt động không và mất bao lâu.",
                "Tải một tệp nhỏ từ máy chủ web qua HTTP và cho biết mất bao lâu.",
                "Tải một tệp nhỏ qua kết nối HTTPS được mã hóa và cho biết mất bao lâu.");
            // These texts end without the final period that LanguageEN's descriptions have.
            // Translate stores each argument exactly as given.
            LanguageTH = Translate(
                "ตรวจสอบว่าอินเทอร์เน็ตใช้งานได้หรือไม่: การเชื่อมต่อ Wi-Fi หรือมือถือ, DNS, HTTP, HTTPS และที่อยู่ IP สาธารณะของคุณ",
                "แสดงชื่อ Wi-Fi ความเร็ว และที่อยู่ IP หรือผู้ให้บริการมือถือและประเภทเครือข่าย (2G, 3G, 4G)",
                "สถานะ", "กำลังตรวจสอบ...", "ไม่มีการเชื่อมต่ออินเทอร์เน็ต", "อินเทอร์เน็ตช้า",
                "อินเทอร์เน็ตใช้งานได้", "สแกนอีกครั้ง",
                "ที่อยู่ IP สาธารณะและชื่อโฮสต์ของคุณตามที่อินเทอร์เน็ตมองเห็น",
                "DNS แปลงที่อยู่เว็บเป็นที่อยู่ IP แสดงว่าทำงานได้หรือไม่และใช้เวลานานเท่าใด",
                "ดาวน์โหลดไฟล์เล็กๆ จากเว็บเซิร์ฟเวอร์ผ่าน HTTP และแสดงเวลาที่ใช้",
                "ดาวน์โหลดไฟล์เล็กๆ ผ่านการเชื่อมต่อ HTTPS ที่เข้ารหัส และแสดงเวลาที่ใช้");
            // The rescan text and the own-IP description share one source line as arguments 7 and
            // 8. The count is still twelve, so they land at 56 and 135.
            LanguageAR = Translate(
                "يتحقق مما إذا كان الإنترنت يعمل: اتصال Wi-Fi أو الجوال وDNS وHTTP وHTTPS وعنوان IP العام الخاص بك.",
                "يعرض اسم شبكة Wi-Fi والسرعة وعنوان IP، أو مشغل الجوال ونوع الشبكة (2G، 3G، 4G).",
                "الحالة", "جارٍ الفحص...", "لا يوجد اتصال بالإنترنت", "الإنترنت بطيء", "الإنترنت متاح",
                "إعادة الفحص", "عنوان IP العام واسم المضيف الخاص بك كما يراهما الإنترنت.",
                "يحوّل DNS عناوين الويب إلى عناوين IP. يوضح ما إذا كان ذلك يعمل وكم يستغرق من الوقت.",
                "يحمّل ملفًا صغيرًا من خادم ويب عبر HTTP ويعرض الوقت المستغرق.",
                "يحمّل ملفًا صغيرًا عبر اتصال HTTPS مشفر ويعرض الوقت المستغرق.");
            // Argument 6 goes to 25. With twelve arguments the loop runs ii = 0 to 11, which
            // matches the twelve entries of s_TranslatedIndexes.
            LanguageHI = Translate(
                "जाँचता है कि आपका इंटरनेट काम कर रहा है या नहीं: Wi-Fi या मोबाइल कनेक्शन, DNS, HTTP, HTTPS और आपका सार्वजनिक IP पता।",
                "Wi-Fi का नाम, गति और IP पता, या मोबाइल ऑपरेटर और नेटवर्क प्रकार (2G, 3G, 4G) दिखाता है।",
                "स्थिति", "जाँच हो रही है...", "इंटरनेट कनेक्शन नहीं है", "इंटरनेट धीमा है",
                "इंटरनेट उपलब्ध है", "फिर से जाँचें",
                "आपका सार्वजनिक IP पता और होस्ट नाम, जैसा इंटरनेट उन्हें देखता है।",
                "DNS वेब पतों को IP पतों में बदलता है। दिखाता है कि यह काम करता है या नहीं और कितना समय लगता है।",
                "HTTP के ज़रिए वेब सर्वर से एक छोटी फ़ाइल लोड करता है और दिखाता है कि कितना समय लगता है।",
                "एन्क्रिप्टेड HTTPS कनेक्शन के ज़रिए एक छोटी फ़ाइल लोड करता है और दिखाता है कि कितना समय लगता है।");
            // Several arguments share a line here; argument 2 sits on the same line as argument 1.
            // Translate only sees the flat params array, so index 16 still receives argument 2.
            LanguageJA = Translate(
                "インターネットが使えるかを確認します：Wi-Fiまたはモバイル接続、DNS、HTTP、HTTPS、パブリックIPアドレス。",
                "Wi-Fiの名前、速度、IPアドレス、またはモバイル事業者とネットワークの種類（2G、3G、4G）を表示します。", "ステータス", "確認中...",
                "インターネットに接続されていません", "インターネットが遅いです", "インターネットに接続できます", "再スキャン",
                "インターネットから見たあなたのパブリックIPアドレスとホスト名です。", "DNSはWebアドレスをIPアドレスに変換します。これが機能するかと、かかる時間を表示します。",
                "HTTPでWebサーバーから小さなファイルを読み込み、かかる時間を表示します。", "暗号化されたHTTPS接続で小さなファイルを読み込み、かかる時間を表示します。");
            // The own-IP description follows the rescan text on the same line. Counted from 0 it
            // is argument 8, so it goes to 135.
            LanguageKO = Translate(
                "인터넷이 작동하는지 확인합니다: Wi-Fi 또는 모바일 연결, DNS, HTTP, HTTPS 및 공인 IP 주소.",
                "Wi-Fi 이름, 속도, IP 주소 또는 모바일 통신사와 네트워크 유형(2G, 3G, 4G)을 표시합니다.", "상태", "확인 중...",
                "인터넷 연결 없음", "인터넷이 느림", "인터넷 사용 가능", "다시 검사", "인터넷에서 보이는 공인 IP 주소와 호스트 이름입니다.",
                "DNS는 웹 주소를 IP 주소로 변환합니다. 작동 여부와 걸리는 시간을 표시합니다.",
                "HTTP로 웹 서버에서 작은 파일을 받아 걸리는 시간을 표시합니다.", "암호화된 HTTPS 연결로 작은 파일을 받아 걸리는 시간을 표시합니다.");
            // Twelve texts spread over five lines arrive in the params array in reading order, so
            // argument 9, the DNS description, goes to 137.
            LanguageZH_CN = Translate(
                "检查您的网络是否正常：Wi-Fi 或移动连接、DNS、HTTP、HTTPS 以及您的公网 IP 地址。",
                "显示 Wi-Fi 名称、速度和 IP 地址，或移动运营商和网络类型（2G、3G、4G）。", "状态", "正在检查...", "无互联网连接", "网速较慢",
                "互联网可用", "重新扫描", "从互联网上看到的您的公网 IP 地址和主机名。", "DNS 将网址转换为 IP 地址。显示它是否正常以及耗时多久。",
                "通过 HTTP 从网络服务器下载一个小文件，并显示耗时。", "通过加密的 HTTPS 连接下载一个小文件，并显示耗时。");
            // The last table built before FillKeys. It is cloned from LanguageEN, not from the
            // table above, so the two share only the untouched English entries.
            LanguageZH_TW = Translate(
                "檢查您的網路是否正常：Wi-Fi 或行動連線、DNS、HTTP、HTTPS 以及您的公用 IP 位址。",
                "顯示 Wi-Fi 名稱、速度和 IP 位址，或行動電信業者和網路類型（2G、3G、4G）。", "狀態", "正在檢查...", "沒有網際網路連線", "網路速度緩慢",
                "網際網路可用", "重新掃描", "從網際網路看到的您的公用 IP 位址和主機名稱。", "DNS 會將網址轉換為 IP 位址。顯示它是否正常以及耗時多久。",
                "透過 HTTP 從網頁伺服器下載一個小檔案，並顯示耗時。", "透過加密的 HTTPS 連線下載一個小檔案，並顯示耗時。");

            // Runs only after every table has been assigned, so any static field of AppText that
            // FillKeys reads through the type is already set.
            FillKeys(typeof(AppText), Keys);
        }

        /// <summary>
        /// A copy of LanguageEN with a_Texts set at s_TranslatedIndexes.
        /// </summary>
        static string[] Translate(params string[] a_Texts)
        {
            // Clone gives a new array with the same 143 entries. The strings are shared but
            // immutable, so the writes below change only this table, never LanguageEN or another
            // table.
            string[] l_Table = (string[])LanguageEN.Clone();
            // The loop runs over the given texts, not over s_TranslatedIndexes. Twelve texts fill
            // all twelve slots, and fewer leave the rest in English. A thirteenth would read past
            // s_TranslatedIndexes and throw IndexOutOfRangeException inside the static
            // constructor, after which every use of AppText throws TypeInitializationException.
            for (int ii = 0; ii < a_Texts.Length; ii++)
            {
                // Position alone decides the slot: argument ii goes to s_TranslatedIndexes[ii].
                // For example, ii = 7 gives index 56 and replaces "Rescan".
                l_Table[s_TranslatedIndexes[ii]] = a_Texts[ii];
            }
            // Every index not written above still holds LanguageEN's text.
            return l_Table;
        }
    }
}
