/*
 * Reads order item owner flags from the local SQLite table and maps each row to an
 * OrderItemOwnerFlag model through one shared converter. Lookups cover one flag by id, the single
 * default flag, all flags, a row count, and a capped text search. The search assembles raw SQL in
 * steps: base select, an optional LIKE filter with ordering, and finally a row limit. Each method
 * opens and disposes its own connection.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class OrderItemOwnerFlagRepository
    {
        private readonly IDatabaseManager databaseManager;

        public OrderItemOwnerFlagRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public OrderItemOwnerFlag Get(int id)
        {
            using (var connection = databaseManager.ConnectionFor<OrderItemOwnerFlagTable>())
            {
                var ownerFlag = connection.Table<OrderItemOwnerFlagTable>().SingleOrDefault(o => o.Id == id);
                return ConvertToOrderItemOwnerFlag(ownerFlag);
            }
        }

        /// <summary>
        /// Maps a null row to null, so lookups that find nothing return null instead of throwing.
        /// </summary>
        private OrderItemOwnerFlag ConvertToOrderItemOwnerFlag(OrderItemOwnerFlagTable o)
        {
            if (o == null) return null;

            return new OrderItemOwnerFlag
            {
                Id = o.Id,
                AccountingCode = o.AccountingCode,
                DisplayCode = o.DisplayCode,
                Description = o.Description,
                IsDefault = o.IsDefault
            };
        }

        public int CountOwnerFlags()
        {
            using (var connection = databaseManager.ConnectionFor<OrderItemOwnerFlagTable>())
            {
                // Raw SQL that names the table OrderItemOwnerFlags directly, so it depends on that
                // stored table name.
                return connection.ExecuteScalar<int>("select count(1) from OrderItemOwnerFlags");
            }
        }

        public List<OrderItemOwnerFlag> GetAll()
        {
            using (var connection = databaseManager.ConnectionFor<OrderItemOwnerFlagTable>())
            {
                return connection.Table<OrderItemOwnerFlagTable>()
                    .ToList()
                    .Select(ConvertToOrderItemOwnerFlag)
                    .ToList();
            }
        }

        public List<OrderItemOwnerFlag> SearchOwnerFlags(string input)
        {
            // The selected columns match the table type's properties, so Query can fill
            // OrderItemOwnerFlagTable rows from the result.
            var sql = @"select
                            o.Id,
                            o.AccountingCode,
                            o.DisplayCode,
                            o.Description,
                            o.IsDefault
                        from OrderItemOwnerFlags o";

            var parameters = new List<object>();

            // With empty input there is no filter or ordering, and the first 200 rows come back in
            // whatever order the database returns them.
            if (input.HasValue())
            {
                var searchInput = new SearchString(input);
                var like = searchInput.ToFuzzyMatchExpression(true);

                // The values line up with the four ? placeholders in order: pattern, escape
                // character, pattern, escape character. This is why the backslash is passed twice.
                parameters.AddRange(new[] { like, @"\", like, @"\" });

                // The flag's accounting code and description are upper-cased before the LIKE
                // comparison, and a row matches if either one matches the fuzzy pattern.
                sql += @" where Upper(o.AccountingCode) like ? escape ?
                            or Upper(o.Description) like ? escape ?";

                (sql, parameters) = RepositoryUtilities.AddOrdering(sql, parameters, input, "o.AccountingCode", null);
            }

            // The limit is added last so it follows any ORDER BY that AddOrdering appended, as SQL
            // requires.
            sql += " limit 200";

            using (var connection = databaseManager.ConnectionFor<OrderItemOwnerFlagTable>())
            {
                return connection.Query<OrderItemOwnerFlagTable>(sql, parameters.ToArray())
                    .Select(ConvertToOrderItemOwnerFlag)
                    .ToList();
            }
        }

        public OrderItemOwnerFlag GetDefaultOwnerFlag()
        {
            using (var connection = databaseManager.ConnectionFor<OrderItemOwnerFlagTable>())
            {
                // SingleOrDefault gives null when no flag is the default, and throws when more
                // than one is.
                var ownerFlag = connection.Table<OrderItemOwnerFlagTable>().SingleOrDefault(o => o.IsDefault);
                return ConvertToOrderItemOwnerFlag(ownerFlag);
            }
        }
    }
}
