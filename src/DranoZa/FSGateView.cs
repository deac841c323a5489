/*
 * A reusable form of the arithmetic gate that stays in the scene: Show resets state, picks a
 * question, stores the three callbacks and activates the container, and the check or close button
 * hides it again. Instead of opening a URL, it reports the outcome through onSuccess, onFailure or
 * onCancel, any of which may be null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


namespace DranoZa
{
	public class FSGateView : MonoBehaviour
	{
        public Text headline;    
        public Text task;
        public Text result;

		public GameObject container;

        private string _correctResult;
        private int _taskIndex;
	    private List<Sum> _tasks;

        private bool _checkingResult;

		private Action _onSuccess;
		private Action _onFailure;
		private Action _onCancel;

		public void Show(Action onSuccess, Action onFailure, Action onCancel)
		{
			// Reset here because the flag stays set after a check until the next Show.
			_checkingResult = false;
			GenerateTasks();

			// With five tasks, Range(0, 5) yields an index from 0 to 4.
			_taskIndex = UnityEngine.Random.Range(0, _tasks.Count);
			result.text = string.Empty;
			task.text = _tasks[_taskIndex].task;
			_correctResult = _tasks[_taskIndex].result;
			_onSuccess = onSuccess;
			_onFailure = onFailure;
			_onCancel = onCancel;
			container.SetActive(true);
		}

		void GenerateTasks()
		{
			_tasks = new List<Sum>();
			_tasks.Add(new Sum("1 + 1 =", "2"));
			_tasks.Add(new Sum("1 + 2 =", "3"));
			_tasks.Add(new Sum("2 + 2 =", "4"));
			_tasks.Add(new Sum("3 + 3 =", "6"));
			_tasks.Add(new Sum("4 + 4 =", "8"));
		}

		public void OnCloseClick()
		{
			Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
			if (_onCancel != null)
			{
				_onCancel();
			}
			container.SetActive(false);
		}


		public void OnNumberClick(string number)
		{
			// The click sound plays even when a pending answer causes the tap to be ignored.
			Singleton.Get<AudioService>().PlayEffect(AudioId.UIButtonClickedStandard);
			if (_checkingResult)
			{
				return;
			}
			_checkingResult = true;
			result.text = number;

			StartCoroutine(CheckResult(number));
		}


		IEnumerator CheckResult(string number)
		{
			yield return new WaitForSeconds(0.5f);
			if (_correctResult.Equals(number))
			{
				if (_onSuccess != null)
				{
					_onSuccess();
				}
			}
			else
			{
				if (_onFailure != null)
				{
					_onFailure();
				}
			}
			container.SetActive(false);
		}
	}

}
