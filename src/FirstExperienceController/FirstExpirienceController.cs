using FirstExperienceController;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FirstExperienceController
{
    /// <summary>
    ///  Создает и удаляет туториалы
    /// </summary>
    public class FirstExpirienceController: MonoBehaviour
    {
        [Serializable]
        public class TutorialActivationSettings
        {
            /// <summary>
            /// Только для обозначения какой обучение в данный момент выбрано
            /// </summary>
            public string name = string.Empty;
            /// <summary>
            /// тип обучения
            /// </summary>
            [HideInInspector]
            public TutorialType type = TutorialType.tutorial;
            /// <summary>
            /// включено ли обучение
            /// </summary>
            public bool enabled = true;
        }

        /// <summary>
        /// Лист всех возможных обучений из которых выбираем нужно
        /// </summary>
        [SerializeField]
        List<Tutorial> tutorials = null;

        /// <summary>
        /// Найстройка туториалов
        /// </summary>
        public TutorialActivationSettings[] tutorialSettings;

        /// <summary>
        /// Префикс ключа для сохранения прогресса туториала.
        /// </summary>
        private const string tutorialNumber = "TutorialNumber";

        /// <summary>
        /// Хранилище пройдены туториалы или нет.
        /// </summary>
        private bool[] tutorialProgress;

        public static FirstExpirienceController Instance = null;

        /// <summary>
        /// Текущий запуск
        /// </summary>
        public Tutorial tutorialExecuted { get; private set; }

        /// <summary>
        /// Вызываем низначально при запуске игры и вставляем данный класс в сцену.
        /// </summary>
        void Awake()
        {      
            // The first instance becomes the shared one; a later one destroys only this component.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
            InitProgress();    
        }

        /// <summary>
        /// Заполняем массив всех учебников true/false завершён учебник или нет
        /// </summary>
        private void InitProgress()
        {
            // Progress, settings and save keys are all indexed by (int)type, so TutorialType
            // values must run from 0 to count-1 and tutorialSettings needs an entry per value in
            // that order.
            int tutorialCount = Enum.GetValues(typeof(TutorialType)).Length;
            tutorialProgress = new bool[tutorialCount];
            
            LoadTutorialProgress();
        }


        /// <summary>
        /// Начинаем туториал
        /// </summary>
        /// <param name="type">Туториал, который под нужно запустить</param>
        /// <returns>Если обучение запущено - True, если нет False</returns>
        public bool StartTutorial(TutorialType type)
        {
            bool isStart = false;
            // Only one tutorial runs at a time; a request while another is running is refused, not
            // queued.
            if (tutorialExecuted == null)
            {
                if (tutorialSettings[(int)type].enabled == true)
                {
                    if (tutorialProgress[(int)type] == false)
                    {
                        /// Каждый обучение в префабе и мы его перед вызовом ищем по параметру type обучения
                        Tutorial tutorial = tutorials.Find(x => x.Type == type);
                        if (tutorial!=null)
                        {
                            isStart = true;
                            tutorialExecuted = Instantiate(tutorial.gameObject).GetComponent<Tutorial>();
                            tutorialExecuted.gameObject.SetActive(true);
                            tutorialExecuted.OnTutorialEnded += EndTutorial;
                        }
                        else
                        {
                            isStart = false;
                        }
                    }
                }
                else
                {
                    // A disabled tutorial is saved as finished, so it stays finished on this
                    // device even if it is enabled later.
                    tutorialProgress[(int)type] = true;
                    SaveTutorialProgress();
                    isStart = false;
                }              
            }
            else
            {
                isStart = false;
            }
            return isStart;
        }

        /// <summary>
        /// Окончание туториала
        /// </summary>
        /// <param name="type">Указать котором сейчас запущен тип который закончил свою работу</param>
        /// <param name="completed">При закнчании нужно указать пройден учебник или нажали на кнопку окончания?</param>
        public void EndTutorial(TutorialType type, bool completed = true)
        {
            // tutorialExecuted is not reset here; once Destroy takes effect at the end of the
            // frame, Unity's overloaded == makes it equal null, which lets StartTutorial run
            // again.
            if (tutorialExecuted != null && tutorialExecuted.Type == type )
            {
                tutorialExecuted.OnTutorialEnded -= EndTutorial;
                
                Destroy(tutorialExecuted.gameObject);
                // Passing completed as false stores it as unfinished, so it can start again later.
                tutorialProgress[(int)type] = completed;
                SaveTutorialProgress();
            }
        }

        /// <summary>
        /// Сохраняем все учебники в кеше телефона
        /// </summary>
        void SaveTutorialProgress()
        {
            for (int i = 0; i < tutorialProgress.Length; i++)
            {
                int valueToInt = BoolToInt(tutorialProgress[i]);
                // Every entry is rewritten on each save, under keys like TutorialNumber0,
                // TutorialNumber1, as 1 or 0.
                PlayerPrefs.SetInt(string.Format("{0}{1}",tutorialNumber,i), valueToInt);
            }
        }

        /// <summary>
        /// Загрузка учебников
        /// </summary>
        void LoadTutorialProgress()
        {
            for (int i = 0; i < tutorialProgress.Length; i++)
            {
                // A missing key reads as 0, so a new player starts with nothing finished; any
                // positive value counts as finished.
                bool value = IntToBool(PlayerPrefs.GetInt(string.Format("{0}{1}", tutorialNumber, i), 0));
                tutorialProgress[i] = value;
            }
        }

        /// <summary>
        /// Перевод в бул
        /// </summary>
        /// <param name="integer"></param>
        /// <returns></returns>
        bool IntToBool(int integer)
        {
            if (integer > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Перевод в инт
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        int BoolToInt(bool value)
        {
            if (value == true)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// определенный учебник пройден или нет
        /// </summary>
        public bool GetProgress(TutorialType type)
        {
            // Disabled tutorials count as passed even if nothing was saved for them.
            return (tutorialProgress[(int)type] || (!tutorialSettings[(int)type].enabled));
        }
    }
}
