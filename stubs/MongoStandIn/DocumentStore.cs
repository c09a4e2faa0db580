// Stand-in for a MongoDB server (none can be had here): the commands, filters and aggregation
// stages that MongoDB.Driver sends for this project, run on documents kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoStandIn;

public sealed class DocumentStore
{
    private const int DuplicateKey = 11000;

    private readonly Dictionary<string, List<BsonDocument>> _collections = new Dictionary<string, List<BsonDocument>>();

    public BsonDocument Run(string database, BsonDocument command, int connectionId)
    {
        var name = command.GetElement(0).Name;
        lock (_collections)
        {
            switch (name.ToLowerInvariant())
            {
                case "hello":
                case "ismaster":
                    return Hello(connectionId);
                case "ping":
                case "endsessions":
                    return Ok();
                case "buildinfo":
                    return Ok().Add("version", "7.0.0").Add("versionArray", new BsonArray { 7, 0, 0, 0 });
                case "insert":
                    return Insert(Collection(database, command), command["documents"].AsBsonArray);
                case "update":
                    return Update(Collection(database, command), command["updates"].AsBsonArray);
                case "delete":
                    return Delete(Collection(database, command), command["deletes"].AsBsonArray);
                case "find":
                    return Find(database, command);
                case "aggregate":
                    return Aggregate(database, command);
                case "getmore":
                    return CursorReply(database + "." + command["collection"].AsString, "nextBatch", new List<BsonDocument>());
                case "killcursors":
                    return Ok().Add("cursorsKilled", command["cursors"]);
                default:
                    return new BsonDocument { { "ok", 0.0 }, { "errmsg", $"no such command: '{name}'" }, { "code", 59 }, { "codeName", "CommandNotFound" } };
            }
        }
    }

    private static BsonDocument Ok() => new BsonDocument("ok", 1.0);

    private static BsonDocument Hello(int connectionId) => new BsonDocument
    {
        { "helloOk", true },
        { "ismaster", true },
        { "isWritablePrimary", true },
        { "maxBsonObjectSize", 16 * 1024 * 1024 },
        { "maxMessageSizeBytes", 48000000 },
        { "maxWriteBatchSize", 100000 },
        { "localTime", DateTime.UtcNow },
        { "logicalSessionTimeoutMinutes", 30 },
        { "connectionId", connectionId },
        { "minWireVersion", 0 },
        { "maxWireVersion", 21 },
        { "readOnly", false },
        { "ok", 1.0 }
    };

    private List<BsonDocument> Collection(string database, BsonDocument command)
    {
        var key = database + "." + command[0].AsString;
        if (!_collections.TryGetValue(key, out var documents))
        {
            _collections[key] = documents = new List<BsonDocument>();
        }

        return documents;
    }

    private static BsonDocument Insert(List<BsonDocument> collection, BsonArray documents)
    {
        var writeErrors = new BsonArray();
        var inserted = 0;
        for (var i = 0; i < documents.Count; i++)
        {
            var document = documents[i].AsBsonDocument;
            if (!document.Contains("_id"))
            {
                document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
            }

            if (collection.Any(d => Filter.ValuesEqual(d["_id"], document["_id"])))
            {
                writeErrors.Add(new BsonDocument { { "index", i }, { "code", DuplicateKey }, { "errmsg", $"E11000 duplicate key error dup key: {{ _id: {document["_id"]} }}" } });
                continue;
            }

            collection.Add(document);
            inserted++;
        }

        var reply = new BsonDocument("n", inserted);
        if (writeErrors.Count > 0)
        {
            reply.Add("writeErrors", writeErrors);
        }

        return reply.Add("ok", 1.0);
    }

    /// <summary>
    /// Each update is either a replacement document or a set of $set fields; with upsert, a
    /// replacement that matches nothing is inserted under the filter's _id.
    /// </summary>
    private static BsonDocument Update(List<BsonDocument> collection, BsonArray updates)
    {
        int matched = 0, modified = 0;
        var upserted = new BsonArray();
        for (var i = 0; i < updates.Count; i++)
        {
            var update = updates[i].AsBsonDocument;
            var filter = update["q"].AsBsonDocument;
            var change = update["u"].AsBsonDocument;
            var multi = update.GetValue("multi", false).ToBoolean();
            var targets = collection.Where(d => Filter.Matches(d, filter)).ToList();
            if (!multi)
            {
                targets = targets.Take(1).ToList();
            }

            foreach (var target in targets)
            {
                var before = target.DeepClone();
                Apply(target, change);
                matched++;
                if (!before.Equals(target))
                {
                    modified++;
                }
            }

            if (targets.Count == 0 && update.GetValue("upsert", false).ToBoolean())
            {
                var document = new BsonDocument();
                if (filter.TryGetValue("_id", out var id))
                {
                    document["_id"] = id;
                }

                Apply(document, change);
                collection.Add(document);
                upserted.Add(new BsonDocument { { "index", i }, { "_id", document["_id"] } });
            }
        }

        var reply = new BsonDocument { { "n", matched + upserted.Count }, { "nModified", modified } };
        if (upserted.Count > 0)
        {
            reply.Add("upserted", upserted);
        }

        return reply.Add("ok", 1.0);
    }

    private static void Apply(BsonDocument target, BsonDocument change)
    {
        if (change.ElementCount > 0 && change.GetElement(0).Name.StartsWith("$"))
        {
            foreach (var field in change["$set"].AsBsonDocument)
            {
                SetPath(target, field.Name, field.Value);
            }

            return;
        }

        var id = target.GetValue("_id", BsonNull.Value);
        target.Clear();
        target.Add("_id", change.GetValue("_id", id));
        foreach (var element in change.Where(e => e.Name != "_id"))
        {
            target.Add(element);
        }

        if (target["_id"].IsBsonNull)
        {
            target["_id"] = ObjectId.GenerateNewId();
        }
    }

    private static void SetPath(BsonDocument document, string path, BsonValue value)
    {
        var names = path.Split('.');
        for (var i = 0; i < names.Length - 1; i++)
        {
            if (!document.TryGetValue(names[i], out var inner) || !inner.IsBsonDocument)
            {
                document[names[i]] = inner = new BsonDocument();
            }

            document = inner.AsBsonDocument;
        }

        document[names[^1]] = value;
    }

    private static BsonDocument Delete(List<BsonDocument> collection, BsonArray deletes)
    {
        var removed = 0;
        foreach (BsonDocument delete in deletes)
        {
            var filter = delete["q"].AsBsonDocument;
            var targets = collection.Where(d => Filter.Matches(d, filter)).ToList();
            if (delete.GetValue("limit", 0).ToInt32() == 1)
            {
                targets = targets.Take(1).ToList();
            }

            targets.ForEach(d => collection.Remove(d));
            removed += targets.Count;
        }

        return new BsonDocument { { "n", removed }, { "ok", 1.0 } };
    }

    private BsonDocument Find(string database, BsonDocument command)
    {
        IEnumerable<BsonDocument> documents = Collection(database, command);
        if (command.TryGetValue("filter", out var filter))
        {
            documents = documents.Where(d => Filter.Matches(d, filter.AsBsonDocument));
        }

        if (command.TryGetValue("skip", out var skip))
        {
            documents = documents.Skip(skip.ToInt32());
        }

        if (command.TryGetValue("limit", out var limit) && limit.ToInt32() != 0)
        {
            documents = documents.Take(Math.Abs(limit.ToInt32()));
        }

        return CursorReply(database + "." + command[0].AsString, "firstBatch", documents.Select(d => d.DeepClone().AsBsonDocument).ToList());
    }

    private BsonDocument Aggregate(string database, BsonDocument command)
    {
        IEnumerable<BsonDocument> documents = Collection(database, command).Select(d => d.DeepClone().AsBsonDocument).ToList();
        foreach (BsonDocument stage in command["pipeline"].AsBsonArray)
        {
            var argument = stage[0];
            documents = stage.GetElement(0).Name switch
            {
                "$match" => documents.Where(d => Filter.Matches(d, argument.AsBsonDocument)),
                "$project" => documents.Select(d => Project(d, argument.AsBsonDocument)),
                "$unwind" => documents.SelectMany(d => Unwind(d, argument.IsString ? argument.AsString : argument["path"].AsString)),
                "$limit" => documents.Take(argument.ToInt32()),
                "$skip" => documents.Skip(argument.ToInt32()),
                var other => throw new NotSupportedException($"aggregation stage {other}")
            };
        }

        return CursorReply(database + "." + command[0].AsString, "firstBatch", documents.ToList());
    }

    /// <summary>
    /// Fields given as "$path" take that path's value, fields given as 1 or true are kept, and
    /// _id is kept unless it is excluded.
    /// </summary>
    private static BsonDocument Project(BsonDocument document, BsonDocument projection)
    {
        var result = new BsonDocument();
        if (!projection.Contains("_id") || projection["_id"].ToBoolean())
        {
            result.Add("_id", document.GetValue("_id", BsonNull.Value));
        }

        foreach (var field in projection.Where(f => f.Name != "_id"))
        {
            var values = field.Value.IsString && field.Value.AsString.StartsWith("$")
                ? Filter.Values(document, field.Value.AsString.Substring(1)).ToList()
                : field.Value.ToBoolean() ? Filter.Values(document, field.Name).ToList() : new List<BsonValue>();
            if (values.Count > 0)
            {
                result[field.Name] = values[0];
            }
        }

        return result;
    }

    private static IEnumerable<BsonDocument> Unwind(BsonDocument document, string path)
    {
        var name = path.TrimStart('$');
        if (!document.TryGetValue(name, out var value) || value.IsBsonNull)
        {
            yield break;
        }

        if (!value.IsBsonArray)
        {
            yield return document;
            yield break;
        }

        foreach (var element in value.AsBsonArray)
        {
            var copy = document.DeepClone().AsBsonDocument;
            copy[name] = element;
            yield return copy;
        }
    }

    private static BsonDocument CursorReply(string ns, string batchName, List<BsonDocument> documents) => new BsonDocument
    {
        { "cursor", new BsonDocument { { batchName, new BsonArray(documents) }, { "id", 0L }, { "ns", ns } } },
        { "ok", 1.0 }
    };
}
