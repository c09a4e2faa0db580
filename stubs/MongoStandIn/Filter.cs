// Stand-in for a MongoDB server (none can be had here): query filters as the driver renders them,
// equality on dotted paths (null also matching a missing field), $eq, $ne and $and.
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoStandIn;

/// <summary>
/// Decides whether a BSON document satisfies a rendered query filter by walking dotted paths
/// through nested documents and arrays.
/// </summary>
public static class Filter
{
    public static bool Matches(BsonDocument document, BsonDocument filter)
    {
        foreach (var condition in filter)
        {
            if (condition.Name == "$and")
            {
                if (!condition.Value.AsBsonArray.All(f => Matches(document, f.AsBsonDocument)))
                {
                    return false;
                }

                continue;
            }

            var values = Values(document, condition.Name).ToList();
            if (condition.Value is BsonDocument operators && operators.ElementCount > 0 && operators.GetElement(0).Name.StartsWith("$"))
            {
                foreach (var op in operators)
                {
                    var equal = AnyEqual(values, op.Value);
                    // Any operator other than $eq and $ne throws here, unlike a MongoDB server,
                    // which also evaluates $in, $gt and the rest.
                    if (op.Name == "$eq" ? !equal : op.Name == "$ne" ? equal : throw new System.NotSupportedException($"query operator {op.Name}"))
                    {
                        return false;
                    }
                }
            }
            else if (!AnyEqual(values, condition.Value))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The values at a dotted path; an array on the way yields each element's value.
    /// </summary>
    public static IEnumerable<BsonValue> Values(BsonValue value, string path)
    {
        if (path.Length == 0)
        {
            return new[] { value };
        }

        if (value is BsonArray array)
        {
            return array.SelectMany(element => Values(element, path));
        }

        var dot = path.IndexOf('.');
        var name = dot < 0 ? path : path.Substring(0, dot);
        if (value is not BsonDocument document || !document.TryGetValue(name, out var inner))
        {
            return Enumerable.Empty<BsonValue>();
        }

        var rest = dot < 0 ? "" : path.Substring(dot + 1);
        return rest.Length == 0 && inner is BsonArray list ? list.Prepend(list) : Values(inner, rest);
    }

    private static bool AnyEqual(List<BsonValue> values, BsonValue expected) =>
        expected.IsBsonNull ? values.Count == 0 || values.Any(v => v.IsBsonNull) : values.Any(v => ValuesEqual(v, expected));

    public static bool ValuesEqual(BsonValue left, BsonValue right) =>
        left.IsNumeric && right.IsNumeric ? left.ToDouble() == right.ToDouble() : left.Equals(right);
}
