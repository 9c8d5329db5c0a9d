// Namespaces that src imports with `using` but takes no type from.

namespace Wps {
}

namespace Worldmap {
}

namespace RENROREX.InputModule {
}
