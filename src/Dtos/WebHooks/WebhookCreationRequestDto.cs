/*
 * Body for creating a webhook: the callback URL to notify.
 */
namespace solneVik.Invoicing.Library.Dtos.WebHooks
{
	public class WebhookCreationRequestDto
	{
		public string Url { get; set; }

		public WebhookCreationRequestDto() { }

		public WebhookCreationRequestDto(string url)
		{
			Url = url;
		}
	}
}
