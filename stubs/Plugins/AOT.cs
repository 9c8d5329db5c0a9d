// Stand-in for Unity's AOT namespace: src only writes `using AOT;`. The global
// MonoPInvokeCallbackAttribute of src is what the [MonoPInvokeCallback] attributes bind to.
namespace AOT
{
}
