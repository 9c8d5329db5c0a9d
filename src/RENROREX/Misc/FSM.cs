/*
 * Nests an empty State class inside FSM; neither declares any members.
 */
namespace RENROREX.Misc {

    public class FSM {

        public class State {
        }
    }
}
