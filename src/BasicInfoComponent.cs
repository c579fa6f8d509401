/*
 * Keeps a player's run statistics: coins, cakes, lives, combo streak, play time and speed.
 * Initialize, also run from Start, resets the counters but leaves the base speed from
 * SetInitialSpeed untouched.
 */
using UnityEngine;

public class BasicInfoComponent : MonoBehaviour {

    public int mcomboStreak;
    public float speedMultiplier;

    public float mSpeed { get; private set; }

    public string mName { get; private set; }

    public int mTotalCoin { get; private set; }
    public int mTotalCake { get; private set; }
    public float mTimePlayed { get; private set; }

    public int mLife { get; private set; }

    
    void Start() {
        Initialize();
    }
   

    public void Initialize() {
        
        speedMultiplier = 1;
        
        mTotalCoin = 0;
        mTotalCake = 0;
        mTimePlayed = 0;

        mcomboStreak = 0;

        mLife = 3;

    }


    void Update() {
        mTimePlayed += Time.deltaTime;
    }

    public float GetSpeed() {
        // A multiplier at or below zero gives speed 0: base 4 with multiplier -0.5 returns 0.
        float multiplier = speedMultiplier > 0 ? speedMultiplier : 0;
        return mSpeed * multiplier;
    }
    
    public void SetInitialSpeed(float speed) {
        mSpeed = speed;
    }

    /// <summary>
    /// This adds to the multiplier: from 1, calls with 0.5 then -2 leave -0.5.
    /// </summary>
    public void SetSpeedMultiplier(float x) {
        speedMultiplier += x;
    }


    public void AddCoin(int coin) {
        mTotalCoin += coin;
    }

    public void MinusLife() {
        mLife--;
    }

    
    public void AddCake() {
        mTotalCake++;
    }
}
