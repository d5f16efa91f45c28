/*
 * Supplies the shared SQLite helpers behind every repository. Each helper gets a connection for
 * the repository's database type from the database manager, runs one query or command, and
 * disposes the connection before returning. The generic subclass adds helpers that turn each table
 * row into a model through the abstract ConvertToModel. AddOrdering builds a relevance ORDER BY
 * for LIKE searches. RepositoryUtils and SearchString build LIKE patterns that use backslash as
 * the escape character.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public abstract class BaseRepository
    {
        /// <summary>
        /// Chooses which database ConnectionFor hands back; fixed at construction.
        /// </summary>
        private readonly DatabaseType databaseType;
        private readonly IDatabaseManager databaseManager;

        protected BaseRepository(DatabaseType databaseType, IDatabaseManager databaseManager)
        {
            this.databaseType = databaseType;
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Each helper calls this anew and disposes the result at the end of its using block, so no
        /// connection is held between calls.
        /// </summary>
        private SQLiteConnection GetConnection()
        {
            return databaseManager.ConnectionFor(databaseType);
        }

        protected T GetSingleItem<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            using (var conn = GetConnection())
            {
                // SingleOrDefault gives null when nothing matches and throws when more than one
                // row matches; use GetFirstItem where duplicates are possible.
                return conn.Table<T>().Where(filter).SingleOrDefault();
            }
        }

        protected T GetFirstItem<T>() where T : new()
        {
            using (var conn = GetConnection())
            {
                return conn.Table<T>().FirstOrDefault();
            }
        }

        protected T GetFirstItem<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            using (var conn = GetConnection())
            {
                return conn.Table<T>().Where(filter).FirstOrDefault();
            }
        }

        protected List<T> GetList<T>() where T : new()
        {
            using (var conn = GetConnection())
            {
                // ToList reads every row while the connection is still open; a deferred query
                // would run after disposal.
                return conn.Table<T>().ToList();
            }
        }

        protected List<T> GetList<T>(Expression<Func<T, bool>> filter) where T : new()
        {
            using (var conn = GetConnection())
            {
                return conn.Table<T>().Where(filter).ToList();
            }
        }

        protected void Insert(object table)
        {
            using (var conn = GetConnection())
            {
                conn.Insert(table);
            }
        }

        protected void Delete<T>(int id)
        {
            using (var conn = GetConnection())
            {
                conn.Delete<T>(id);
            }
        }

        protected void Execute(string query, params object[] args)
        {
            using (var conn = GetConnection())
            {
                conn.Execute(query, args);
            }
        }

        protected T ExecuteScalar<T>(string query, params object[] args)
        {
            using (var conn = GetConnection())
            {
                return conn.ExecuteScalar<T>(query, args);
            }
        }

        /// <summary>
        /// Appends an ORDER BY that ranks rows by how Upper(column) matches input: exact 0, prefix
        /// 1, substring 2, otherwise 3. Each case binds a pattern and an escape character, so args
        /// grows by six per column, and the caller's list is changed in place as well as returned.
        /// Example: input "AB" adds "AB", "\", "AB%", "\", "%AB%", "\"; the value "ABC" ranks 1.
        /// Empty input returns both arguments untouched.
        /// </summary>
        protected static (string, List<object>) AddOrdering(string query, List<object> args, string input,
            string column, string secondaryColumn = null)
        {
            if (input.DoesNotHaveValue()) return (query, args);

            // Column names go into the SQL text itself; only the patterns are bound as parameters,
            // in the order the placeholders appear.
            query +=
                $@" order by case
                                             when Upper({column}) like ? escape ? then 0
                                             when Upper({column}) like ? escape ? then 1
                                             when Upper({column}) like ? escape ? then 2
                                             else 3
                                         end";
            args.AddRange(new[] { input, @"\", input + "%", @"\", "%" + input + "%", @"\" });

            // The secondary column breaks ties between rows with the same primary rank, using the
            // same four ranks.
            if (secondaryColumn.HasValue())
            {
                query +=
                    $@" , case
                                        when Upper({secondaryColumn}) like ? escape ? then 0
                                        when Upper({secondaryColumn}) like ? escape ? then 1
                                        when Upper({secondaryColumn}) like ? escape ? then 2
                                        else 3
                                      end";
                args.AddRange(new[] { input, @"\", input + "%", @"\", "%" + input + "%", @"\" });
            }

            return (query, args);
        }

        protected bool DatabasesAreInvalid => !databaseManager.DatabasesInstalled;
    }

    public abstract class BaseRepository<TTable, TModel> : BaseRepository
        where TTable : new() where TModel : new()
    {
        /// <summary>
        /// The base class fields are private, so this class keeps its own copies to build
        /// connections for its protected GetConnection.
        /// </summary>
        private readonly DatabaseType databaseType;
        private readonly IDatabaseManager databaseManager;

        protected BaseRepository(DatabaseType databaseType, IDatabaseManager databaseManager) :
            base(databaseType, databaseManager)
        {
            this.databaseType = databaseType;
            this.databaseManager = databaseManager;
        }

        protected SQLiteConnection GetConnection()
        {
            return databaseManager.ConnectionFor(databaseType);
        }

        protected TModel GetSingleItemAsModel(Expression<Func<TTable, bool>> filter)
        {
            using (var conn = GetConnection())
            {
                var item = conn.Table<TTable>().Where(filter).SingleOrDefault();
                // When no row matches, default(TModel) is returned and ConvertToModel is not
                // called.
                return item == null ? default : ConvertToModel(item);
            }
        }

        protected TModel GetFirstItemAsModel(Expression<Func<TTable, bool>> filter)
        {
            using (var conn = GetConnection())
            {
                var item = conn.Table<TTable>().Where(filter).FirstOrDefault();
                return item == null ? default : ConvertToModel(item);
            }
        }

        public IEnumerable<TModel> GetAll()
        {
            using (var conn = GetConnection())
            {
                // ToList runs the query while the connection is open, but Select is deferred.
                // ConvertToModel therefore runs when the caller enumerates, after disposal, so a
                // conversion that queries must open its own connection.
                return conn.Table<TTable>().ToList().Select(ConvertToModel);
            }
        }

        protected IEnumerable<TModel> GetListAsModels(Expression<Func<TTable, bool>> filter)
        {
            using (var conn = GetConnection())
            {
                var items = conn.Table<TTable>().Where(filter).ToList();
                return items.Select(ConvertToModel);
            }
        }

        protected IEnumerable<TModel> QueryItemsAsModels(string query, params object[] args)
        {
            using (var conn = GetConnection())
            {
                // The same deferral applies: rows are read now and converted later, once per
                // enumeration.
                return conn.Query<TTable>(query, args).ToList().Select(ConvertToModel);
            }
        }

        /// <summary>
        /// Reads rows as TTable but maps them with convertFunc instead of ConvertToModel, for
        /// callers that need a different result type.
        /// </summary>
        protected IEnumerable<TAlternateModel> QueryItemsUsingModel<TAlternateModel>(string query,
            Func<TTable, TAlternateModel> convertFunc, params object[] args)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<TTable>(query, args).ToList().Select(convertFunc);
            }
        }

        protected TModel QueryFirstItemAsModel(string query, params object[] args)
        {
            using (var conn = GetConnection())
            {
                // Takes the first row in whatever order the SQL produces; add ORDER BY to the
                // query if a particular row is needed.
                var item = conn.Query<TTable>(query, args).FirstOrDefault();
                return item == null ? default : ConvertToModel(item);
            }
        }

        protected TModel QuerySingleItemAsModel(string query, params object[] args)
        {
            using (var conn = GetConnection())
            {
                var item = conn.Query<TTable>(query, args).SingleOrDefault();
                return item == null ? default : ConvertToModel(item);
            }
        }

        /// <summary>
        /// Maps one non-null row to its model; every AsModel helper above goes through it.
        /// </summary>
        protected abstract TModel ConvertToModel(TTable table);
    }

    internal static class RepositoryUtils
    {
        internal static IEnumerable<string> EscapeAsArray(this string s)
        {
            // Escapes each character on its own. For example "5%" becomes "5" and "\%", and a
            // backslash becomes two backslashes.
            return s.ToCharArray().Select(c => c.EscapeChar());
        }

        internal static string EscapeAsString(this string s)
        {
            var array = s.EscapeAsArray();
            // Joins the escaped characters back together: a\b% becomes a\\b\%.
            return string.Join(string.Empty, array);
        }

        internal static string EscapeAndSurroundWithWildCards(this string s)
        {
            return "%" + s.EscapeAsString() + "%";
        }

        internal static string EscapeChar(this char c)
        {
            // Only backslash and percent are escaped. The result matches LIKE clauses that declare
            // backslash as the escape character.
            return c.ToString().Replace(@"\", @"\\").Replace(@"%", @"\%");
        }
    }

    public class SearchString
    {
        private readonly string searchString;

        public SearchString(string searchString)
        {
            this.searchString = searchString;
        }

        public string ToFuzzyMatchExpression(bool forceUpperCase = true)
        {
            // Optionally upper-cases the input, removes every space, escapes each character and
            // puts % between characters and at both ends. The characters must then appear in order
            // with anything between them: "ab c" gives "%A%B%C%".
            return "%{0}%".FormatUsing(string.Join("%", (forceUpperCase ? searchString.ToUpperInvariant() : searchString).Replace(" ", string.Empty).EscapeAsArray()));
        }

        public IEnumerable<string> ToTermMatchList(bool forceUpperCase)
        {
            // Splits on single spaces and wraps each escaped term in %: "ab cd" gives "%AB%" and
            // "%CD%". Two adjacent spaces yield an empty term, whose pattern "%%" matches any
            // value.
            return (forceUpperCase ? searchString.ToUpperInvariant() : searchString).Split(' ').Select(t => "%" + t.EscapeAsString() + "%");
        }
    }
}
