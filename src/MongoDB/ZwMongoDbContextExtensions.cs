/*
 * After null-checking the builder, tells the MongoDB driver to leave null-valued members out of
 * serialized documents.
 */
using MongoDB.Bson.Serialization.Conventions;
using Volo.Abp;
using Volo.Abp.MongoDB;

namespace ZENVELIX.Common.Placeholders.Company.MongoDB
{
    public static class ZwMongoDbContextExtensions
    {
        public static void Configure(this IMongoModelBuilder builder)
        {
            Check.NotNull(builder, nameof(builder));

            // The type filter accepts every type, so the convention applies process-wide rather
            // than only to this context's entities.
            ConventionRegistry.Register(
                "Ignore null values",
                new ConventionPack
                {
                    new IgnoreIfNullConvention(true)
                },
                t => true
            );
        }
    }
}
