namespace RENROREX.Achievements
{
    /// <summary>
    /// Data record for one achievement; AchievementItem reads Achieved, RewardCollected, Group and
    /// the float progress values from it.
    /// </summary>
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
        /// Null means a standalone achievement; AchievementItem uses a different layout for it and
        /// shows no group notification.
        /// </summary>
        private AchievementGroup group;
        /// <summary>
        /// Progress is stored as floats; targetValue becomes the progress bar maximum and replaces
        /// "%d" in texts.
        /// </summary>
        private float current;
        private float target;
        private object data;
        #endregion

        #region Achievement Public Variables
        public string PlayServiceId {
            set {
            }
        }

        public string GameCenterId {
            set {
            }
        }

        public bool Achieved {
            set {
            }
        }

        public bool RewardCollected {
            set {
            }
        }

        public string Name {
            set {
            }
        }

        public string DescriptionTextId {
            set {
            }
        }

        public int Reward {
            set {
            }
        }
        public int TrophyId {
            set {
            }
        }

        public AchievementGroup Group {
            set {
            }
        }

        public float currentValue  {
            set {
            }
        }

        public float targetValue  {
            set {
            }
        }

        public object Data  {
            set {
            }
        }
        #endregion
    }
}
