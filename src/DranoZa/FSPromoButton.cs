using System;   
using System.Collections.Generic; // for Dictionary and List
using UnityEngine;
using UnityEngine.UI;


namespace DranoZa {
	public class FSPromoButton : MonoBehaviour
	{
        public delegate void CloseEvent();

        public event CloseEvent OnClose;

        [Tooltip("The Gate is automatically disabled for Android, but here you can force to open the Gate")]
        public bool forceShowingGate = false;
        [Tooltip("The Gate is automatically shown for iOS, but here you can force to hide it")]
        public bool forceHidingGate = false;
        public Text moreApps;    

        private const string APPSTORE_LINK = "itms-apps://itunes.apple.com/developer/example-studio/id000000000?mt=8&at=AFFILIATE_TOKEN&ct=cl_police";
        private const string GOOGLE_PLAY_LINK = "market://search?q=pub%3AExample%20Studio";
        private string gateHeadline;
        private string locale = "en";
        private GameObject gate;
        private List<string> supportedLanguages = new List<string>();

        private static Dictionary<string, Dictionary<string,string>> languageKeys = new Dictionary<string, Dictionary<string,string>>();


		void Awake()
		{
			GenerateTexts();
            SetLocale(LanguageHelper.Get2LetterISOCodeFromSystemLanguage());
        }


        public void SetLocale(string locale) {
            if(!supportedLanguages.Contains(locale)) locale = "en"; // set default language to english
            this.locale = locale;
            UpdateTexts();
        }


        void UpdateTexts() {
			moreApps.text = GetText("ui.moreapps");
            gateHeadline = GetText("ui.headline");
        }


        public void OpenStore() {
		Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
		Debug.Log("open store");
        // In case of iOS, the Moreapps link is used for an affiliate program.
        // On Android, we use the Google Play link
        #if UNITY_IPHONE
        if(!forceHidingGate) {
            OpenGate(APPSTORE_LINK);
        } else {
            Application.OpenURL(APPSTORE_LINK);
        }
        #else
        if(forceShowingGate) { 
            OpenGate(GOOGLE_PLAY_LINK); 
        } else { 
		Debug.Log("open store");
            Application.OpenURL(GOOGLE_PLAY_LINK); 
        }
        #endif
        }

        void OpenGate(string link) {
            gate = Instantiate(Resources.Load("GateCanvas", typeof(GameObject))) as GameObject;
            gate.transform.SetAsLastSibling();
            gate.GetComponent<FSGate>().headline.text = gateHeadline;
            gate.GetComponent<FSGate>().shopURL = link;
            gate.GetComponent<FSGate>().OnCloseGate += Close;
        }

        void Close() {
            gate.GetComponent<FSGate>().OnCloseGate -= Close;
            if(OnClose != null) OnClose();
        }

        private string GetText(string key)
			{
				if (HasText(key))
				{
					return languageKeys[locale][key];
				}
				return string.Empty;
			}

		private void GenerateTexts()
		{
			languageKeys.Clear();
            supportedLanguages.Clear();

            AddLanguage("en", "More Apps", "Answer to continue"); // More Apps                       Answer to continue
			AddLanguage("de", "Weitere Apps", "Antworten, um fortzufahren"); // Weitere Apps              Antworten, um fortzufahren
			AddLanguage("es", "Más apps", "Responde para continuar"); // Más apps                            Responde para continuar
			AddLanguage("fr", "Plus d’applications", "Répondez pour continuer"); // Plus d’applications Répondez pour continuer
			AddLanguage("it", "Più App", "Rispondi per continuare "); // Più App                             Rispondi per continuare 
            AddLanguage("nl", "Meer apps", "Beantwoorden om door te gaan"); // Meer apps                      Beantwoorden om door te gaan
			AddLanguage("pt", "Mais Apps", "Responda para continuar"); // Mais Apps Responda para continuar
			AddLanguage("tr", "Daha fazla uygulama", "Devam etmek için cevapla"); // Daha fazla uygulama Devam etmek için cevapla
			AddLanguage("zh", "更多 App", "回答以继续"); // 更多 App                                       回答以继续
            AddLanguage("ru", "Еще приложения", "Ответь, чтобы продолжить"); // Еще приложения Ответь, чтобы продолжить
			AddLanguage("ja", "他のアプリを見る", "答えて次に進む"); // 他のアプリを見る                                 答えて次に進む
			AddLanguage("ko", "더많은앱", "계속하려면 질문에 답하세요"); // 더 많은 앱                                     계속하려면 질문에 답하세요
			AddLanguage("sv", "Mer Apps", "Svara för att fortsätta"); // Mer Apps Svara för att fortsätta
			AddLanguage("zh-Hans", "更多 App", "回答以继续"); // 更多 App 回答以继续
			AddLanguage("zh-Hanst", "更多 App", "回答以繼續"); // 更多 App 回答以繼續
			AddLanguage("th", "แอปเพิ่มเติม", "ตอบเพื่อดำเนินการต่อ"); // แอปเพิ่มเติม ตอบเพื่อดำเนินการต่อ
		}

        private void AddLanguage(string language, string moreAppsString, string continueString) {
            supportedLanguages.Add(language);
					languageKeys.Add(
						language,
					new Dictionary<string, string>{
						{"ui.moreapps", moreAppsString},
						{"ui.headline", continueString}
					});
        }

        private bool HasText(string key) {
            if(languageKeys != null && languageKeys.ContainsKey(locale) && languageKeys[locale].ContainsKey(key) && languageKeys[locale][key] != null && languageKeys[locale][key].Length > 0) {
                // We found it!
                return true;
            } else {
                // Sorry we couldn't find basic texts
                return false;
            }
        }
    }
}
