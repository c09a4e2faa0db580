using MassTransit;

namespace ZENVELIX.Common.Placeholders.Company.Application.RabbitMQ.Shared;

/// <summary>
/// The named bus that carries the template events over RabbitMQ, beside the host's own IBus.
/// </summary>
public interface ICompanyPlaceholderRMQBus : IBus
{
}
