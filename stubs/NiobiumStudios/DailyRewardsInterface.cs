// Stand-in for the daily reward asset, which is not in the project: a reward of coins once a
// calendar day, written from what the game's scripts call of it.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace NiobiumStudios
{
    public class DailyRewardsInterface : MonoBehaviour
    {
        public static DailyRewardsInterface Instance;
        const string LAST_CLAIM = "DAILYREWARD_LAST_CLAIM";

        public GameObject Wagon;
        public GameObject AnimatedCoins;
        public Button ClaimBtn;
        public int RewardCoins = 100;
        internal bool IsrewardClaimed;

        static string Today => DateTime.Now.ToString("yyyy-MM-dd");

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            InitDailyReward();
        }

        /// <summary>The claim button is interactable only while today's reward is due.</summary>
        internal void InitDailyReward()
        {
            ClaimBtn.interactable = PlayerPrefs.GetString(LAST_CLAIM) != Today;
        }

        /// <summary>The daily reward screen's ClaimBtn.</summary>
        public void ClaimReward()
        {
            if (PlayerPrefs.GetString(LAST_CLAIM) == Today)
                return;
            UserRecord.SetCoins(UserRecord.GetCoins() + RewardCoins);
            PlayerPrefs.SetString(LAST_CLAIM, Today);
            IsrewardClaimed = true;
            InitDailyReward();
        }

        /// <summary>The wagon's animation with the coins shown, then the coin texts count up.</summary>
        internal IEnumerator WaitforWagonAnimation()
        {
            Animator anim = Wagon.GetComponent<Animator>();
            AnimatedCoins.SetActive(true);
            anim.enabled = true;
            anim.Play("Reward");
            while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                yield return null;
            score_manager.Instance.StartCoroutine(score_manager.Instance.ShowRewardedCoins(RewardCoins));
            AnimatedCoins.SetActive(false);
        }

        internal void SetCoinOnUI()
        {
            score_manager.Instance.Load_Coins();
        }
    }
}
