/*
 * Data describing a group of achievements: ids for the group and its icon, a stat description text
 * id, and two display flags. Each property reads and writes its own field directly.
 */
namespace RENROREX.Achievements
{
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
        /// <summary>
        /// AchievementItem checks only whether an achievement's group is null and reads none of
        /// these values.
        /// </summary>
        public int GroupId {
            get { return groupId; }
            set {
                groupId = value;
            }
        }

        public int IconId {
            get { return iconId; }
            set {
                iconId = value;
            }
        }

        public string StatDescriptionTextId {
            get { return statDescriptionTextId; }
            set {
                statDescriptionTextId = value;
            }
        }

        public bool ShowStatValue {
            get { return showStatValue; }
            set {
                showStatValue = value;
            }
        }

        public bool IsTimeSpan {
            get { return isTimeSpan; }
            set {
                isTimeSpan = value;
            }
        }
        #endregion
    }
}
