/*
 * Data for one achievement: platform ids, achieved and reward-collected flags, name, description
 * text id, reward, trophy id, an optional group, float progress values and an untyped Data slot.
 * Each property reads and writes its own field directly. AchievementManager fills instances from a
 * JSON list and copies saved JSON back over them by property name. It writes back only Achieved,
 * RewardCollected and currentValue, and AchievementItem displays them.
 */
namespace RENROREX.Achievements
{
    public class Achievement {
        
        #region Achievement Private Variables
        private string playServiceId;
        private string gameCenterId;
        private bool achieved;
        private bool rewardCollected;
        private string name;
        private string descriptionTextId;
        private int reward;
        private int trophyId;
        /// <summary>
        /// Null for an ungrouped achievement. AchievementItem then shifts its layout and dispatches
        /// no group notification.
        /// </summary>
        private AchievementGroup group;
        private float current;
        private float target;
        private object data;
        #endregion

        #region Achievement Public Variables
        /// <summary>
        /// AchievementManager skips reporting to the play service when this is an empty string.
        /// </summary>
        public string PlayServiceId {
            get { return playServiceId; }
            set {
                playServiceId = value;
            }
        }

        public string GameCenterId {
            get { return gameCenterId; }
            set {
                gameCenterId = value;
            }
        }

        /// <summary>
        /// CompleteAchievement sets this to true and saves it right away.
        /// </summary>
        public bool Achieved {
            get { return achieved; }
            set {
                achieved = value;
            }
        }

        public bool RewardCollected {
            get { return rewardCollected; }
            set {
                rewardCollected = value;
            }
        }

        public string Name {
            get { return name; }
            set {
                name = value;
            }
        }

        public string DescriptionTextId {
            get { return descriptionTextId; }
            set {
                descriptionTextId = value;
            }
        }

        public int Reward {
            get { return reward; }
            set {
                reward = value;
            }
        }
        public int TrophyId {
            get { return trophyId; }
            set {
                trophyId = value;
            }
        }

        public AchievementGroup Group {
            get { return group; }
            set {
                group = value;
            }
        }

        /// <summary>
        /// Saved and reloaded under this property name, so renaming it stops existing saves from
        /// restoring progress.
        /// </summary>
        public float currentValue  {
            get { return current; }
            set {
                current = value;
            }
        }

        /// <summary>
        /// A float, so a target such as 2.5 shows as "2.5" where AchievementItem prints it.
        /// </summary>
        public float targetValue  {
            get { return target; }
            set {
                target = value;
            }
        }

        public object Data  {
            get { return data; }
            set {
                data = value;
            }
        }
        #endregion
    }
}
