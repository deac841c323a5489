/*
 * Keeps a nitro charge between 0 and 1 that drains while touch is held and refills after a pickup
 * is collected, and relays speed requests to the police car controller. Holding touch requests
 * Nitro when charge remains and Fast otherwise. Update drops to Fast when the charge runs out, and
 * switches back to Nitro when a recharge completes while touch is still held. Collected pickups
 * fly to the gauge and reappear in place after 5 to 15 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class NitroDriveController : MonoBehaviour
{
    public float boostDuration;
    public float rechargeDuration;

    public NitroGaugeView nitroGaugeView;
    public PoliceCarController controller;

    public GameObject nitroFlyUpTarget;
    public GameObject collectNitroHighlightPrefab;

    private float _chargeLevel;

    private bool _isBoosting;
    private bool _isRecharging;

    private void Start()
    {
        nitroGaugeView.SetLevel(_chargeLevel);
    }

    public void OnTouch()
    {
        _isBoosting = true;

        // Charge starts at 0, so touches give only Fast until a collected pickup has refilled some
        // charge.
        if (_chargeLevel > 0)
        {
            nitroGaugeView.ActivateBoost();

            SetSpeed(MissionVehicleController.Speed.Nitro);
        }
        else
        {
            SetSpeed(MissionVehicleController.Speed.Fast);
        }
    }

    private void SetSpeed(MissionVehicleController.Speed speed)
    {
        // Speed requests are dropped while the car is not accepting touch input.
        if (controller.acceptingTouchInput)
        {
            controller.SetSpeed(speed);
        }
    }

    public void OnTouchReleased()
    {
        _isBoosting = false;

        controller.OnTouchReleased();

        nitroGaugeView.DeactivateBoost();
    }

    public void HandleNitroCollected(Nitro nitro)
    {
        // Guards against a second trigger hit during the fly-up animation.
        if (nitro.isCollected)
        {
            return;
        }

        nitro.isCollected = true;

        AudioService.instance.PlayEffect(AudioId.NitroCollected);

        Vector3 pos = nitro.transform.localPosition;

        Transform parent = nitro.transform.parent;

        // Reparented so the pickup can tween in this object's local space toward nitroFlyUpTarget;
        // the parent and local position are restored afterwards.
        nitro.transform.SetParent(transform);

        GameObject nitroEffect = Instantiate(collectNitroHighlightPrefab, nitro.transform);
        nitroEffect.transform.localPosition = Vector3.zero;

        DG.Tweening.Sequence sequence = DOTween.Sequence();
        sequence.Append(nitro.transform.DOLocalMoveX(nitroFlyUpTarget.transform.localPosition.x, 1f).SetEase(Ease.InCubic));
        sequence.Insert(0, nitro.transform.DOLocalMoveY(nitroFlyUpTarget.transform.localPosition.y, 1f).SetEase(Ease.InBack));
        // The scale grows to 2x in 0.5 s and shrinks back, filling the same 1 s as the move.
        sequence.Insert(0, nitro.transform.DOScale(Vector3.one * 2, 0.5f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.InOutCubic));
        sequence.OnComplete(delegate
        {
            Destroy(nitroEffect);
            nitro.gameObject.SetActive(false);

            nitro.transform.SetParent(parent);
            nitro.transform.localPosition = pos;

            if (_chargeLevel < 1)
            {
                _isRecharging = true;
            }

            this.ExecuteDelayed(Random.Range(5f, 15f), delegate
            {
                nitro.gameObject.SetActive(true);
                nitro.isCollected = false;
            });
        });
    }

    private void Update()
    {
        // Recharging takes precedence, so no charge drains until the refill finishes; with
        // rechargeDuration 4, a refill from 0 takes 4 s.
        if (_chargeLevel < 1 && _isRecharging)
        {
            _chargeLevel += Time.deltaTime / rechargeDuration;

            if (_chargeLevel >= 1)
            {
                _isRecharging = false;
                _chargeLevel = 1;

                if (_isBoosting)
                {
                    SetSpeed(MissionVehicleController.Speed.Nitro);
                }
            }
        }
        else if (_chargeLevel > 0 && _isBoosting)
        {
            _chargeLevel -= Time.deltaTime / boostDuration;

            if (_chargeLevel <= 0)
            {
                SetSpeed(MissionVehicleController.Speed.Fast);
                _chargeLevel = 0;
            }
        }

        if (_isBoosting && _chargeLevel <= 0)
        {
            nitroGaugeView.DeactivateBoost();
        }

        if (_isBoosting || _isRecharging)
        {
            nitroGaugeView.SetLevel(_chargeLevel);
        }
    }
}
