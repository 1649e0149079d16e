/*
 * Checks that the application event service delivers three kinds of event to their subscribers.
 * Each handler appends what it received to one list. Comparing that list with the expected
 * sequence therefore checks the payloads and the order of delivery together.
 */
using System.Collections.Generic;
using System.Threading;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Services;
using Xunit;

namespace TelreLix.Tests.Events
{
    [Collection("CodeModel")]
    public class ApplicationEventServiceTests
    {
        /// <summary>
        /// The three handlers share this list, so its order is the order in which the handlers ran.
        /// </summary>
        private readonly List<object> received = new List<object>();

        private void HandleLoadAssemblyEvent(ILoadAssemblyEventArgs eventArgs)
        {
            received.Add(eventArgs.Sender);
        }

        private void HandleNoCodeModelElementSelectionEvent(IApplicationEventArgs eventArgs)
        {
            received.Add(eventArgs.Sender);
        }

        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            received.Add(eventArgs.CodeModel);
        }

        [Fact]
        public void EventsReachTheirSubscribersWithSenderAndPayload()
        {
            // made where no synchronization context is current, so that the UI-thread subscribers are called at once
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            var eventService = new ApplicationEventService();
            // The test runner's own context is set again right after construction.
            SynchronizationContext.SetSynchronizationContext(testContext);
            eventService.LoadAssemblyEvent.Subscribe(HandleLoadAssemblyEvent);
            eventService.NoCodeModelElementSelectionEvent.Subscribe(HandleNoCodeModelElementSelectionEvent);
            eventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
            var model = new CodeModel();

            eventService.LoadAssemblyEvent.Publish("file menu");
            eventService.NoCodeModelElementSelectionEvent.Publish("code city");
            // For this event the handler records the model, not the sender passed in.
            eventService.CodeModelChangedEvent.Publish(this, model);

            Assert.Equal(new object[] { "file menu", "code city", model }, received);
        }
    }
}
