using UnityEngine;

/// <summary>
/// The player's car.
/// </summary>
public class CarControl : MonoBehaviour
{
    public Vector3 Speed;
    public float MinSpeedX;
    public float MaxSpeedX;
    public float orignMaxSpeedX;
    public bool IsDead;
    public bool isFlying;
    public bool IsBoosting;
    public bool IsOpening;
    public bool IsHaveMP;
    public float OpenDashDistance;
    public float HaveCoinCollectionTime;
    public int theDashAdd;
    public int theCoinAdd;
    public int theRecoverAdd;

    public void SetHP(int hp, float fuelCapacity) { }
    public void SetMP(int mp) { }
    public void SetDashAdd(int add) { theDashAdd = add; }
    public void SetCoinAdd(int add) { theCoinAdd = add; }
    public void SetRecoverAdd(int add) { theRecoverAdd = add; }
    public void SetPressLargeCar(int level) { }
    public void SetMinSpeed() { }
    public void Dash() { }
    public void SetWakeFlowAceEffect() { }
    public void StopWakeFlowEffect() { }
    public void CheckCombo(bool hit) { }
    public void AddCoin(int count, Vector3 pos, bool isHitByOther, bool isFly) { }
    public void PlayLuZhangDown(Vector3 pos) { }
    public void InitHitEffect(Vector3 pos) { }
    public void OnGetItem(eItemType item) { }
    public void OnComboFull(float round) { }
    public void ShortDashOver() { }
    public void UFODestroy() { }
    public void UFOAway() { }
    public void Recover() { }
    public void Dead() { }
    public void SetOpenDash(float distance) { }
    public void EndGuide() { }
    public void ReloadScene(float delay) { }
}
