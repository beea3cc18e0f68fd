// Stand-in for the game server's master data: the readable rows of data/master/*.json, one table a file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class MasterRows
    {
        readonly string dir;
        readonly Dictionary<string, JsonArray> tables = new Dictionary<string, JsonArray>();

        public MasterRows(string dir)
        {
            this.dir = dir;
        }

        /// <summary>The rows of data/master/{name}.json; none when the table is not there.</summary>
        public JsonArray Rows(string name)
        {
            if (!tables.TryGetValue(name, out var rows))
            {
                var path = Path.Combine(dir, name + ".json");
                rows = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonArray ?? new JsonArray() : new JsonArray();
                tables[name] = rows;
            }
            return rows;
        }

        public JsonObject Row(string name, string key, int value)
        {
            return Rows(name).OfType<JsonObject>().FirstOrDefault(r => Api.Int(r[key]) == value);
        }

        public JsonObject Row(string name, int id)
        {
            return Row(name, "id", id);
        }
    }
}
