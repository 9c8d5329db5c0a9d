/*
 * An empty class in the signals namespace that declares no members.
 */
namespace RENROREX.Signals {

    public class LoadingState {
    }
}
