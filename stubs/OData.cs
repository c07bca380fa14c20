/*
 * Stand-in for ASP.NET Web API OData, which is not served here. The helpers import these
 * namespaces and call nothing in them, so empty declarations satisfy their using lines.
 */
namespace System.Web.Http.OData { }
namespace System.Web.Http.OData.Batch { }
namespace System.Web.Http.OData.Builder { }
namespace System.Web.Http.OData.Extensions { }
namespace System.Web.Http.OData.Formatter { }
namespace System.Web.Http.OData.Formatter.Deserialization { }
namespace System.Web.Http.OData.Formatter.Serialization { }
namespace System.Web.Http.OData.Query { }
namespace System.Web.Http.OData.Query.Expressions { }
