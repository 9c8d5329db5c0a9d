namespace RENROREX.Achievements
{
    /// <summary>
    /// Settings shared by achievements shown together; Achievement.Group refers to one of these,
    /// and null means no group.
    /// </summary>
    public class AchievementGroup
    {
        #region AchievementGroup Private Variables
        private int groupId;
        private int iconId;
        private string statDescriptionTextId;
        private bool showStatValue;
        private bool isTimeSpan;
        #endregion

        #region AchievementGroup Public Variables
        public int GroupId {
            set {
            }
        }

        public int IconId {
            set {
            }
        }

        public string StatDescriptionTextId {
            set {
            }
        }

        public bool ShowStatValue {
            set {
            }
        }

        public bool IsTimeSpan {
            set {
            }
        }
        #endregion
    }
}
