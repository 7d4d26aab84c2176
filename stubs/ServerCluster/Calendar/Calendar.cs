// Replaces the PELDEBEX server: its object model.
using System;

namespace PELDEBEX.ServerCluster.Calendar
{
    /// <summary>An appointment; times are UTC. CommentId is Guid.Empty while it has no comment.</summary>
    [Serializable]
    public class Calendar
    {
        public Guid Id { get; set; }

        public string Subject { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Location { get; set; }

        public Guid VisualLabelId { get; set; }

        public CalendarType CalendarType { get; set; }

        public RecurrenceType RecurrenceType { get; set; }

        public Guid OwnerId { get; set; }

        public Guid CommentId { get; set; }
    }
}
