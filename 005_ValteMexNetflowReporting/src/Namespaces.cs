// Namespaces the sources name only in using directives; they hold no types here.
namespace ValteMex.Data { }
namespace ValteMex.Netflow.Common.Exceptions { }
namespace ValteMex.Netflow.Common.Logging { }
namespace ValteMex.Netflow.Reporting.Entities { }
namespace ValteMex.Netflow.Reporting.Filters.Exceptions { }
