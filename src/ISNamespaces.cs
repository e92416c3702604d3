// Empty namespaces that the "using" lines of the project name. Every toolkit type lives in the
// global namespace; these declarations only make the imports resolve.

namespace ISToolkit {}

namespace ISShared {}

namespace ISPluginCommon {}

namespace BelsaNix {}
