/*
 * Reads recipient metadata JSON into the subclass that matches its Country field. ReadJson loads
 * the object, requires a Country key under any letter case, turns the value into the enum from its
 * name or its number, and picks CustomerMetadata_FR, CustomerMetadata_BE or the base type. The
 * serializer then fills that instance from the same JSON, so subclass fields such as Siren arrive
 * typed. Writing is left to Newtonsoft's default handling.
 */
namespace solneVik.Invoicing.Library.Dtos.Invoices.Entities
{
    using solneVik.Invoicing.Library.Dtos.Invoices.Entities.BE;
    using solneVik.Invoicing.Library.Dtos.Invoices.Entities.FR;
    using solneVik.Invoicing.Library.Enums;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;

    // ReSharper disable once StyleCop.SA1650
    public class RecipientMetadataConverter : JsonConverter       
    {
        /// <summary>
        /// Returning false makes Newtonsoft write metadata with its default serialization, by the
        /// value's runtime type.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return base.CanRead; }
        }

        /// <summary>
        /// When the converter is registered on a serializer, it matches only the exact base type,
        /// not its subclasses.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(BaseCustomerMetadata);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = JObject.Load(reader);
            var country = MyKey4InvoicingCountry.None;

            // A missing Country key throws rather than falling back to the base type.
            if (!jo.TryGetValue("Country", StringComparison.OrdinalIgnoreCase, out var countryToken))
            {
                throw new ArgumentException("Metadata.Country is required");
            }

            // Consider both cases where the request provides the string or the byte value of the enum                
            if (Enum.TryParse(countryToken.Value<string>(), out MyKey4InvoicingCountry parsedCountry))
            {
                country = parsedCountry;
            }
            else if (countryToken.Type == JTokenType.Integer && Enum.IsDefined(typeof(MyKey4InvoicingCountry), countryToken.Value<int>()))
            {
                // A number that is not a defined value, other text or null leaves country as None,
                // which gives the base metadata type.
                country = (MyKey4InvoicingCountry)countryToken.Value<int>();
            }

            BaseCustomerMetadata customerMetadata;
            switch (country)
            {
                case MyKey4InvoicingCountry.FR:
                    customerMetadata = new CustomerMetadata_FR();
                    break;

                case MyKey4InvoicingCountry.BE:
                    customerMetadata = new CustomerMetadata_BE();
                    break;

                default:
                    customerMetadata = new BaseCustomerMetadata();
                    break;
            }

            // Populate also assigns Country from the JSON, overwriting the subclass default. For
            // example, {"Country":"FR","Siren":"123"} yields CustomerMetadata_FR with Siren set,
            // while for BE the Siren field matches no property and is dropped under default
            // settings.
            serializer.Populate(jo.CreateReader(), customerMetadata);

            return customerMetadata;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var token = JToken.FromObject(value, serializer);
            token.WriteTo(writer);
        }
    }
}
