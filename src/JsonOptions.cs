/*
 * Shared Newtonsoft settings: camelCase property names, enums written as their names, and null
 * properties skipped when writing and ignored when reading.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace solneVik.Invoicing.Library
{
	public static class JsonOptions
	{
		public static readonly JsonSerializerSettings Value = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore,
			ContractResolver = new CamelCasePropertyNamesContractResolver(),
			Converters = { new StringEnumConverter() }
		};
	}
}
