/*
 * An arithmetic gate created from a prefab: Start picks a random question, a number button records
 * one answer, and after half a second the shop URL opens only if the answer matches. Either way
 * Close raises OnCloseGate and destroys the whole gate object, so each instance takes at most one
 * answer. The headline and shopURL must be assigned by whoever creates the gate before a number is
 * chosen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace DranoZa {
	public class FSGate : MonoBehaviour
	{
        public delegate void CloseEvent();
        public event CloseEvent OnCloseGate;

        [HideInInspector] public string shopURL;
        public Text headline;    
        public Text task;
        public Text result;
        private string correctResult;
        private string input;

        private int taskIndex;
        private bool checkingResult;
        private List<Sum> tasks;

        void Start()
        {
            // Create a whole bunch of "let me in" worthy mathematic equations

            checkingResult = false;
            GenerateTasks();

            // Range with int bounds excludes the upper one, so with four tasks the index is 0 to
            // 3.
            taskIndex = UnityEngine.Random.Range(0, tasks.Count);
            result.text = string.Empty;
            task.text = tasks[taskIndex].task;
            correctResult = tasks[taskIndex].result;
        }

        public void Close() {
            OnCloseGate();
            checkingResult = false;
            DestroyImmediate(gameObject);
        }
       
        public void OnCloseClick() {
		Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
            Close();
        }


        public void OnNumberClick(string number) {

            // Blocks further taps while an answer is pending; the flag stays set until the gate is
            // destroyed.
            if(checkingResult) return;
		Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
            checkingResult = true;
            input = number;
            result.text = number;

            StartCoroutine(CheckResult());
        }


        IEnumerator CheckResult() {
            yield return new WaitForSeconds (0.5f);
            // Compares strings, so a button must pass exactly "4", not " 4", to match.
            if(correctResult.Equals(input)){
                Application.OpenURL(shopURL);
                Close();
            } else {
                Close();
            }
        }

        void GenerateTasks() {
            tasks = new List<Sum>();
            tasks.Add(new Sum("1 + 1 =", "2"));
            tasks.Add(new Sum("2 + 2 =", "4"));
            tasks.Add(new Sum("3 + 3 =", "6"));
            tasks.Add(new Sum("4 + 4 =", "8"));
        }
	}

    class Sum {
        public string task;
        public string result;

        public Sum(string task, string result) {
            this.task = task;
            this.result = result;
        }
    }
}
