// Replaces the PELDEBEX server (not to be had): an in-memory server loaded from an XML data file, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Cal = PELDEBEX.ServerCluster.Calendar.Calendar;
using EntityRef = PELDEBEX.ServerCluster.Object.Entity;

namespace PELDEBEX.ServerCluster
{
    /// <summary>
    /// The server's store in memory: entities, their associations, projects, calendars with their bodies,
    /// relations, categories, permission grants and comments. File transfers write the body to a temp file
    /// in chunks, raising OnProgress, and stop when cancelled.
    /// </summary>
    public class MemoryServer : IClientImpl, ICalendarDB, ICalendarCategoryDB, IItemRelationDB, IRelationDB
    {
        private const int ChunkSize = 64;
        private const int ChunkDelayMilliseconds = 20;

        private readonly object m_lock = new object();
        private readonly List<IEntityItem> m_entities = new List<IEntityItem>();
        private readonly Dictionary<Guid, Project> m_projects = new Dictionary<Guid, Project>();
        private readonly List<EntityRef[]> m_associations = new List<EntityRef[]>();
        private readonly Dictionary<Guid, Cal> m_calendars = new Dictionary<Guid, Cal>();
        private readonly Dictionary<Guid, string> m_bodies = new Dictionary<Guid, string>();
        private readonly List<ItemRelation> m_relations = new List<ItemRelation>();
        private readonly List<CalendarCategory> m_categories = new List<CalendarCategory>();
        private readonly List<Tuple<Guid, Guid, AccessRight>> m_grants = new List<Tuple<Guid, Guid, AccessRight>>();
        private readonly List<ItemNew> m_comments = new List<ItemNew>();
        private int m_lastTransfer;
        private int m_cancelledUpTo;

        public event EventHandler<FileTransferEventArgs> OnProgress;

        public ICalendarDB CalendarDB => this;

        public ICalendarCategoryDB CalendarCategoryDB => this;

        public IItemRelationDB ItemRelationDB => this;

        public IRelationDB RelationDB => this;

        public Guid LoginUserId { get; private set; }

        /// <summary>
        /// Loads the store from a data file. Times are UTC, or "+N"/"-N": N days from today (UTC midnight).
        /// </summary>
        public static MemoryServer Load(string path)
        {
            XElement root = XDocument.Load(path).Root;
            MemoryServer server = new MemoryServer { LoginUserId = Id(root, "loginUser") };
            foreach (XElement e in root.Elements("Entity"))
            {
                EntityItem item = new EntityItem(Enum<EntityType>(e, "type"), Id(e, "id"), (string) e.Attribute("name"),
                    Id(e, "systemId"));
                server.m_entities.Add(item);
                if (item.EntityType == EntityType.Project)
                {
                    server.m_projects[item.Id] = new Project
                    {
                        ShareItems = (bool?) e.Attribute("shareItems") ?? false
                    };
                }
            }
            foreach (XElement e in root.Elements("Association"))
            {
                server.m_associations.Add(new[] { server.EntityOf(Id(e, "left")), server.EntityOf(Id(e, "right")) });
            }
            foreach (XElement e in root.Elements("Category"))
            {
                server.m_categories.Add(new CalendarCategory { Id = Id(e, "id"), Name = (string) e.Attribute("name") });
            }
            foreach (XElement e in root.Elements("Grant"))
            {
                server.m_grants.Add(Tuple.Create(Id(e, "user"), Id(e, "owner"), Enum<AccessRight>(e, "right")));
            }
            foreach (XElement e in root.Elements("Calendar"))
            {
                Cal calendar = new Cal
                {
                    Id = Id(e, "id"),
                    Subject = (string) e.Attribute("subject"),
                    StartTime = Time(e, "start"),
                    EndTime = Time(e, "end"),
                    Location = (string) e.Attribute("location"),
                    VisualLabelId = Id(e, "label"),
                    CalendarType = Enum<CalendarType>(e, "type"),
                    RecurrenceType = Enum<RecurrenceType>(e, "recurrence"),
                    OwnerId = Id(e, "owner")
                };
                server.m_calendars[calendar.Id] = calendar;
                server.m_bodies[calendar.Id] = (string) e.Element("Body") ?? string.Empty;
                foreach (XElement link in e.Elements("Link"))
                {
                    EntityRef entity = server.EntityOf(Id(link, "entity"));
                    server.m_relations.Add(new ItemRelation(entity.EntityType, entity.Id, ItemType.Calendar, calendar.Id,
                        Enum<ItemDirection>(link, "direction")) { UserId = Id(link, "user") });
                }
            }
            return server;
        }

        public IList<IEntityItem> ListEntities()
        {
            lock (m_lock)
            {
                return m_entities.ToList();
            }
        }

        public IEntityItem GetEntityItem(EntityRef entity)
        {
            lock (m_lock)
            {
                return m_entities.FirstOrDefault(e => e.Entity.Equals(entity));
            }
        }

        public IList<EntityRef> ListAssociatedEntities(EntityType entityType, Guid id, EntityRelationType relationType)
        {
            EntityRef entity = new EntityRef(entityType, id);
            lock (m_lock)
            {
                return m_associations.Where(a => a.Contains(entity)).Select(a => a[0].Equals(entity) ? a[1] : a[0]).ToList();
            }
        }

        public Project GetProject(Guid projectId)
        {
            lock (m_lock)
            {
                return m_projects.TryGetValue(projectId, out Project project) ? project : null;
            }
        }

        /// <summary>The owner of an item has every right on it; anyone else only what a grant gives.</summary>
        public bool IsAuthorized(Guid userId, IOwnerItem item, AccessRight right)
        {
            lock (m_lock)
            {
                return item.OwnerId == userId ||
                       m_grants.Any(g => g.Item1 == userId && g.Item2 == item.OwnerId && g.Item3 == right);
            }
        }

        /// <summary>Stands in for the licence server, which refuses every feature.</summary>
        public bool IsEnabled(ClientFeatureType feature)
        {
            return false;
        }

        public ItemNew AddComment(ItemType itemType, Guid itemId, string text)
        {
            lock (m_lock)
            {
                ItemNew comment = new ItemNew { Id = Guid.NewGuid(), ItemId = itemId, Text = text };
                m_calendars[itemId].CommentId = comment.Id;
                m_comments.Add(comment);
                return comment;
            }
        }


        /// <summary>
        /// The calendars linked to the entity (at ProjectCalendar level, for a contact, also those linked to its
        /// associated companies), with a parent only those also linked to it, overlapping start..end.
        /// </summary>
        public IList<Cal> ReadAll(EntityRef entity, EntityRef parentEntity, EntityLevel level, DateTime start, DateTime end)
        {
            lock (m_lock)
            {
                List<EntityRef> entities = new List<EntityRef> { entity };
                if (level == EntityLevel.ProjectCalendar && entity.EntityType == EntityType.Contact)
                {
                    entities.AddRange(ListAssociatedEntities(entity.EntityType, entity.Id, EntityRelationType.Association)
                        .Where(e => e.EntityType == EntityType.Company));
                }
                List<ItemRelation> visible = m_relations
                    .Where(r => r.UserId == Guid.Empty || r.UserId == LoginUserId).ToList();
                return visible.Where(r => entities.Contains(new EntityRef(r.LeftType, r.LeftId)))
                    .Select(r => r.RightId).Distinct()
                    .Where(id => parentEntity == null || visible.Any(r => r.RightId == id &&
                        r.LeftType == parentEntity.EntityType && r.LeftId == parentEntity.Id))
                    .Select(id => m_calendars[id])
                    .Where(c => c.StartTime <= end && c.EndTime >= start)
                    .ToList();
            }
        }

        public CalendarLong Read(Guid id, bool withFile)
        {
            CalendarLong calendar;
            lock (m_lock)
            {
                if (!m_calendars.TryGetValue(id, out Cal c))
                {
                    throw new InvalidOperationException("The calendar does not exist any more.");
                }
                calendar = new CalendarLong
                {
                    Id = c.Id, Subject = c.Subject, StartTime = c.StartTime, EndTime = c.EndTime, Location = c.Location,
                    VisualLabelId = c.VisualLabelId, CalendarType = c.CalendarType, RecurrenceType = c.RecurrenceType,
                    OwnerId = c.OwnerId, CommentId = c.CommentId,
                    ItemRelations = m_relations.Where(r => r.RightId == id).ToList()
                };
            }
            if (withFile)
            {
                calendar.TempLoc = Download(id);
            }
            return calendar;
        }

        /// <summary>Writes the calendar's body to a new temp file, chunk by chunk, and returns its path.</summary>
        public string Download(Guid id)
        {
            int transfer = Interlocked.Increment(ref m_lastTransfer);
            byte[] data;
            lock (m_lock)
            {
                if (!m_bodies.TryGetValue(id, out string body))
                {
                    throw new InvalidOperationException("The calendar does not exist any more.");
                }
                data = Encoding.UTF8.GetBytes(body);
            }
            string path = Path.Combine(Path.GetTempPath(), "PELDEBEX", id + "_" + transfer + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                for (int done = 0; ;)
                {
                    if (transfer <= Volatile.Read(ref m_cancelledUpTo))
                    {
                        throw new OperationCanceledException("The file transfer was cancelled.");
                    }
                    int count = Math.Min(ChunkSize, data.Length - done);
                    stream.Write(data, done, count);
                    done += count;
                    OnProgress?.Invoke(this, new FileTransferEventArgs(done, data.Length, path));
                    if (done == data.Length)
                    {
                        return path;
                    }
                    Thread.Sleep(ChunkDelayMilliseconds);
                }
            }
        }

        /// <summary>Stops the transfers under way.</summary>
        public void CancelFileUpload()
        {
            Volatile.Write(ref m_cancelledUpTo, Volatile.Read(ref m_lastTransfer));
        }

        public void Delete(Guid id)
        {
            lock (m_lock)
            {
                m_calendars.Remove(id);
                m_bodies.Remove(id);
                m_relations.RemoveAll(r => r.RightId == id);
            }
        }

        public IList<CalendarCategory> ReadAll()
        {
            lock (m_lock)
            {
                return m_categories.ToList();
            }
        }

        public IList<ItemRelation> ListAll(ItemType itemType, Guid itemId)
        {
            return Relations(r => r.RightType == itemType && r.RightId == itemId);
        }

        public IList<ItemRelation> ListAll(Guid userId, ItemType itemType, Guid itemId)
        {
            return Relations(r => r.RightType == itemType && r.RightId == itemId && r.UserId == userId);
        }

        public IList<ItemRelation> ListAllShared(Guid userId, ItemType itemType, Guid itemId)
        {
            return Relations(r => r.RightType == itemType && r.RightId == itemId && r.UserId == Guid.Empty);
        }

        public void Add(ItemRelation relation)
        {
            lock (m_lock)
            {
                m_relations.Add(relation);
            }
        }

        public void Delete(EntityType leftType, Guid leftId, ItemType rightType, Guid rightId)
        {
            lock (m_lock)
            {
                m_relations.RemoveAll(r => r.LeftType == leftType && r.LeftId == leftId &&
                                           r.RightType == rightType && r.RightId == rightId);
            }
        }

        public void Delete(EntityRef entity, ItemType itemType, IList<Guid> itemIds)
        {
            lock (m_lock)
            {
                m_relations.RemoveAll(r => r.LeftType == entity.EntityType && r.LeftId == entity.Id &&
                                           r.RightType == itemType && itemIds.Contains(r.RightId));
            }
        }

        private IList<ItemRelation> Relations(Func<ItemRelation, bool> match)
        {
            lock (m_lock)
            {
                return m_relations.Where(match).ToList();
            }
        }

        private EntityRef EntityOf(Guid id)
        {
            return m_entities.First(e => e.Id == id).Entity;
        }

        private static Guid Id(XElement e, string name)
        {
            return (Guid?) e.Attribute(name) ?? Guid.Empty;
        }

        private static T Enum<T>(XElement e, string name) where T : struct
        {
            return System.Enum.TryParse((string) e.Attribute(name), out T value) ? value : default(T);
        }

        private static DateTime Time(XElement e, string name)
        {
            string value = (string) e.Attribute(name);
            return value[0] == '+' || value[0] == '-'
                ? DateTime.UtcNow.Date.AddDays(double.Parse(value, CultureInfo.InvariantCulture))
                : DateTime.Parse(value, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
