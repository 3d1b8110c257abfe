// Game server stand-in: the daily tasks of HRLogicDailyTasks. Data/DailyTasks.json: the 12 task kinds (title, points,
// target text, count, icon) and the progress a role starts the day with. The points are those of the finished tasks, at most MaxPoints.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Role
	{
		public Dictionary<int, int> DailyTaskProgress;
	}

	public partial class Server
	{
		// da: a = points, b = rows (a id, b title, c points, d target, e progress, f count, g icon)
		private string G_DAILYTASKS_INIT(Role role, Dictionary<string, string> d)
		{
			if (role == null) return Reply(null, 1, "Not logged in");
			JsonNode data = Data("DailyTasks");
			JsonArray tasks = data["Tasks"].AsArray();
			if (role.DailyTaskProgress == null) role.DailyTaskProgress = tasks.ToDictionary(t => (int)t["Id"], t => (int)t["Progress"]);
			JsonArray rows = new JsonArray();
			int points = 0;
			foreach (JsonNode task in tasks)
			{
				int id = (int)task["Id"], count = (int)task["Count"], progress = Math.Min(role.DailyTaskProgress[id], count);
				if (progress == count) points += (int)task["Points"];
				rows.Add(new JsonObject
				{
					["a"] = id.ToString(), ["b"] = (string)task["Title"], ["c"] = task["Points"].ToString(), ["d"] = (string)task["Target"],
					["e"] = progress.ToString(), ["f"] = count.ToString(), ["g"] = task["Icon"].ToString(),
				});
			}
			return Reply(new JsonObject { ["a"] = Math.Min(points, (int)data["MaxPoints"]).ToString(), ["b"] = rows });
		}
	}
}
