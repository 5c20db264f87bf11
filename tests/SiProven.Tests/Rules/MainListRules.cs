using System.Collections.Generic;
using System.Linq;
using SiProven.Droid.Adapter;
using SiProVen.Shared.Queries;
using Xunit;

namespace SiProven.Tests.Rules
{
    /// <summary>The main list's grouping by day and its search (ActivityAdapter.GroupByDate, ActivityFilter).</summary>
    public class MainListRules
    {
        private static ActividadListado Item(int id, string fecha, string search)
        {
            return new ActividadListado { actividad_id = id, fecha_planeada = fecha, search = search };
        }

        /// <summary>
        /// Rows are already newest first; GroupByDate adds a header whenever the date changes.
        /// </summary>
        private static List<QueryResult> Items()
        {
            return new List<QueryResult>
            {
                Item(1006, "2026-12-15", "Av. Constitución 100 Centro 64000 Centro Super Norte Nuevo León Monterrey"),
                Item(1001, "2026-12-13", "Av. Constitución 100 Centro 64000 Centro Super Norte Nuevo León Monterrey"),
                Item(1003, "2026-12-13", "Av. Chapultepec 480 Americana 44160 Chapultepec Mini Sur Jalisco Guadalajara"),
                Item(1004, "2026-12-12", "Av. Eloy Cavazos 2500 Tolteca 67170 Valle Super Norte Nuevo León Guadalupe")
            };
        }

        private static string Shape(List<QueryResult> rows)
        {
            return string.Join(" ", rows.Select(r => r is DateHeader h ? "[" + h.Time + "]" : ((ActividadListado)r).actividad_id.ToString()));
        }

        [Fact]
        public void GroupByDatePutsAHeaderBeforeEachNewDay()
        {
            // Dates go from yyyy-MM-dd to dd/MM/yyyy, e.g. 2026-12-15 becomes [15/12/2026].
            Assert.Equal("[15/12/2026] 1006 [13/12/2026] 1001 1003 [12/12/2026] 1004", Shape(ActivityAdapter.GroupByDate(Items())));
            Assert.Empty(ActivityAdapter.GroupByDate(new List<QueryResult>()));
        }

        private static string Search(string text)
        {
            var adapter = new ActivityAdapter(null, Items(), false);
            adapter.Filter.InvokeFilter(text);
            return Shape(adapter.Items);
        }

        [Theory]
        [InlineData("super norte", "[15/12/2026] 1006 [13/12/2026] 1001 [12/12/2026] 1004")]
        [InlineData("NORTE guadalupe", "[12/12/2026] 1004")]
        [InlineData("jalisco", "[13/12/2026] 1003")]
        [InlineData("1003", "[13/12/2026] 1003")]
        [InlineData("norte sur", "")]
        public void SearchKeepsTheRowsMatchingEveryWordInTheirTextOrId(string text, string shape)
        {
            Assert.Equal(shape, Search(text));
        }

        [Fact]
        public void SearchAlwaysRunsOverTheWholeList()
        {
            // "valle" finds 1004, which "jalisco" had removed, so each search starts from the full
            // list.
            var adapter = new ActivityAdapter(null, Items(), false);
            adapter.Filter.InvokeFilter("jalisco");
            adapter.Filter.InvokeFilter("valle");
            Assert.Equal("[12/12/2026] 1004", Shape(adapter.Items));
        }
    }
}
