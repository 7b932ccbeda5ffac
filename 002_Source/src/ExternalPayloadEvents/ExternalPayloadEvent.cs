/*
 * Declares an empty subclass of CompositePresentationEvent whose payload is a StatisticsViewModel.
 */
using Devart.Shell;
using ExternalModels;

namespace ExternalPayloadEvents
{
    internal class ExternalPayloadEvent : CompositePresentationEvent<StatisticsViewModel>
    {
    }
}
