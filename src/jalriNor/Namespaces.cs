// Namespaces of the maker's libraries that the scripts import but take nothing from.
namespace yX.UI { }
namespace yX.Unity { }
namespace yX.Invoke { }
namespace jalriNor.UI { }
