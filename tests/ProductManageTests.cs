/*
 * Drives the running product management page over HTTP against a seeded PostgreSQL database,
 * checking both the HTML and the Products table. Each post replays the hidden fields scraped from
 * the previous page, so tests chain GETs and postbacks like a browser. Tests that change data
 * insert their own rows in node 3 and delete them at the end.
 */
using System.Net;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

// 改动商品的测试与读取商品的测试不能同时运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvreTix.Tests
{
    /// <summary>
    /// 像浏览器一样通过 HTTP 操作运行中的商品管理页:先 GET,再带着隐藏字段回发
    /// </summary>
    public class ProductManageTests
    {
        /// <summary>
        /// Cookie header for the admin with the current token and the needed permission;
        /// GateShowsMessageAndNoGrid varies it.
        /// </summary>
        const string Admin = "AdminName=admin; AdminToken=a7f3c9e1";
        const string Page = "/manage/UserShopManage/ProductManage.aspx?NodeID=1";
        static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        static readonly string Db = Environment.GetEnvironmentVariable("DB_CONNECTION") ?? "Host=127.0.0.1;Database=evretix;Username=evretix;Password=evretix";
        /// <summary>
        /// There is no cookie store, so only the header that Send sets goes out. Redirects are not
        /// followed, so the move test can read Location itself.
        /// </summary>
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = false });

        static async Task<HttpResponseMessage> Send(string query, string cookie, Dictionary<string, string> form = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Site + query);
            request.Headers.TryAddWithoutValidation("Cookie", cookie);
            if (form != null)
            {
                request.Content = new FormUrlEncodedContent(form);
            }
            return await Client.SendAsync(request);
        }

        static async Task<string> Get(string query = Page, string cookie = Admin)
        {
            return await (await Send(query, cookie)).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// 向 html 中表单的 action 回发:隐藏字段、下拉框与搜索框的默认值,再加上 fields
        /// </summary>
        static Task<HttpResponseMessage> Post(string html, params string[] fields)
        {
            // A browser would also send these dropdowns and the search box, which the hidden-field
            // scrape does not pick up.
            Dictionary<string, string> form = new Dictionary<string, string> { ["quicksouch"] = "0", ["souchtable"] = "0", ["souchkey"] = "" };
            // Relies on the attribute order type, name, id, value in which the page renders hidden
            // inputs.
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
            {
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            // fields holds name, value pairs; they overwrite scraped or default entries of the
            // same name.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            // The action is relative to the page's folder and HTML-encoded, so & appears as &amp;
            // until it is decoded.
            return Send("/manage/UserShopManage/" + WebUtility.HtmlDecode(Regex.Match(html, "<form method=\"post\" action=\"([^\"]+)\"").Groups[1].Value), Admin, form);
        }

        static async Task<string> PostText(string html, params string[] fields)
        {
            return await (await Post(html, fields)).Content.ReadAsStringAsync();
        }

        static int[] Listed(string html)
        {
            // Checkbox values of the grid rows, in page order.
            return Regex.Matches(html, "name=\"Item\" value='(\\d+)'").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        }

        static async Task<string> Sql(string sql, params object[] args)
        {
            await using NpgsqlDataSource source = NpgsqlDataSource.Create(Db);
            await using NpgsqlCommand cmd = source.CreateCommand(sql);
            foreach (object arg in args)
            {
                // Unnamed parameters bind by position to $1, $2.
                cmd.Parameters.Add(new NpgsqlParameter { Value = arg });
            }
            await using NpgsqlDataReader reader = await cmd.ExecuteReaderAsync();
            List<string> rows = new List<string>();
            while (await reader.ReadAsync())
            {
                // Cells are joined by | and rows by newlines, so tests can compare whole tables as
                // text.
                rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            }
            return string.Join("\n", rows);
        }

        /// <summary>
        /// 插入三个供本测试改动的商品,标志都为 flag,返回它们的 ID
        /// </summary>
        static async Task<int[]> Insert(int flag)
        {
            string ids = await Sql("INSERT INTO Products (UserID, NodeID, ProductName, Sales, IsHot, IsNew, IsBest, IsTrue) SELECT 1, 3, 'test', $1, $1, $1, $1, $1 FROM generate_series(1, 3) RETURNING ID", flag);
            // RETURNING puts each of the three new IDs on its own line.
            return ids.Split('\n').Select(int.Parse).ToArray();
        }

        [Fact]
        public async Task OpenListsNodeProductsWithHelperCells()
        {
            string html = await Get();
            // Values from the store, content and user lookups, the price format, flag marks, the
            // stock alarm mark, the image path and the add link must all render.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Listed(html));
            foreach (string cell in new[] { "爱丽丝小店", "爱丽丝商城 1", "alice", "12.50", "√", "×", "团购", "竞拍", "3 [警]", "src=\"../../UploadFiles/red apple.jpg\"", "<a href=\"ProductAdd.aspx?ModelID=2&NodeID=1\">添加团购商品</a>" })
            {
                Assert.Contains(cell, html);
            }
        }

        [Theory]
        [InlineData("", "请先登录")]
        [InlineData("AdminName=admin; AdminToken=old", "您的帐号已在别处登录")]
        [InlineData("AdminName=editor; AdminToken=b2d4e6f8", "没有权限进行此项操作")]
        public async Task GateShowsMessageAndNoGrid(string cookie, string message)
        {
            string html = await Get(Page, cookie);
            // The message must begin the body with no grid after it, which shows the response
            // ended at the first failing check.
            Assert.StartsWith(message, html);
            Assert.DoesNotContain("<table", html);
        }

        [Theory]
        [InlineData("0", new[] { 1, 2, 3, 4, 5, 6 })]
        [InlineData("1", new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 })]
        [InlineData("2", new[] { 1, 3, 4, 6 })]
        [InlineData("3", new[] { 2, 5 })]
        [InlineData("4", new[] { 1, 4, 5, 6 })]
        [InlineData("5", new[] { 2, 3 })]
        [InlineData("6", new[] { 1, 3, 6 })]
        [InlineData("7", new[] { 1, 4 })]
        [InlineData("8", new[] { 2, 4 })]
        [InlineData("9", new[] { 2 })]
        [InlineData("10", new[] { 2, 3 })]
        [InlineData("11", new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 })]
        [InlineData("12", new[] { 3 })]
        [InlineData("13", new[] { 2, 5 })]
        public async Task PresetListsItsProducts(string preset, int[] expected)
        {
            // Posting __EVENTTARGET quicksouch with a new value mimics the dropdown's change
            // postback; each value has a fixed expected set of seeded IDs.
            Assert.Equal(expected, Listed(await PostText(await Get(), "__EVENTTARGET", "quicksouch", "quicksouch", preset)));
        }

        [Theory]
        [InlineData("3", "Acme", "0", new[] { 4 })]
        [InlineData("1", "Acme", "0", new int[0])]
        [InlineData("0", "苹果", "3", new[] { 1 })]
        [InlineData("1", "", "7", new[] { 1, 4 })]
        public async Task SearchFindsInChosenColumnOfNode(string table, string key, string preset, int[] expected)
        {
            // The first post switches to the preset, then the search runs with the preset still
            // chosen; "Acme" is found when souchtable is 3 but not when it is 1.
            string html = await PostText(await Get(), "quicksouch", preset);
            Assert.Equal(expected, Listed(await PostText(html, "quicksouch", preset, "souchtable", table, "souchkey", key, "souchok", "搜索")));
        }

        [Fact]
        public async Task DeleteLinkDeletesProduct()
        {
            int[] ids = await Insert(0);
            // The snapshot leaves out the target row, so equality afterwards proves that exactly
            // that row was removed.
            string before = await Sql("SELECT * FROM Products WHERE ID <> $1 ORDER BY ID", ids[0]);
            Assert.Contains("alert('操作成功!')", await Get(Page + "&menu=delete&id=" + ids[0]));
            Assert.Equal(before, await Sql("SELECT * FROM Products ORDER BY ID"));
            // The row is already gone, so the second delete reports failure.
            Assert.Contains("alert('操作失败!')", await Get(Page + "&menu=delete&id=" + ids[0]));
            await Sql("DELETE FROM Products WHERE ID = ANY($1)", ids);
        }

        [Theory]
        [InlineData("Button1", "Sales", 1)]
        [InlineData("Button2", "IsHot", 1)]
        [InlineData("Button6", "IsBest", 1)]
        [InlineData("Button5", "IsNew", 1)]
        [InlineData("Button3", null, 0)]
        [InlineData("Button4", "Sales", 0)]
        [InlineData("Button7", "IsHot", 0)]
        [InlineData("Button8", "IsBest", 0)]
        [InlineData("Button9", "IsNew", 0)]
        [InlineData("Button11", "IsTrue", 1)]
        [InlineData("Button12", "IsTrue", 0)]
        public async Task BatchButtonChangesCheckedProducts(string button, string column, int value)
        {
            // Flags start opposite to the target value, so the change is visible.
            int[] ids = await Insert(1 - value);
            string others = "SELECT * FROM Products WHERE ID <> ALL($1) ORDER BY ID";
            // ids[..2] is the first two IDs; the third stays in the snapshot and must be unchanged
            // too.
            string before = await Sql(others, ids[..2]);
            // The two IDs go as one comma-joined Item value, the same string ASP.NET yields for
            // two checked boxes with one name.
            string html = await PostText(await Get(), "Item", ids[0] + "," + ids[1], button, "x");
            Assert.Contains("成功!", html);
            Assert.Equal(before, await Sql(others, ids[..2]));
            string changed = await Sql("SELECT " + (column ?? "1") + " FROM Products WHERE ID = ANY($1)", ids[..2]);
            // For the delete button the column is null, so SELECT 1 finds no rows and returns
            // empty text.
            Assert.Equal(column == null ? "" : value + "\n" + value, changed);
            await Sql("DELETE FROM Products WHERE ID = ANY($1)", ids);
        }

        [Fact]
        public async Task BatchWithNothingCheckedChangesNothing()
        {
            string before = await Sql("SELECT * FROM Products ORDER BY ID");
            // Without any Item value the batch must fail and leave the table unchanged.
            Assert.Contains("alert('批量删除失败!请选择您要删除的数据')", await PostText(await Get(), "Button3", "x"));
            Assert.Equal(before, await Sql("SELECT * FROM Products ORDER BY ID"));
        }

        [Fact]
        public async Task MoveMovesCheckedProductsToChosenNode()
        {
            int[] ids = await Insert(0);
            // The list page answers btnMove with a redirect to the move page carrying the checked
            // IDs, and its Location is fetched with the admin cookie.
            HttpResponseMessage response = await Post(await Get(), "Item", ids[0] + "," + ids[1], "btnMove", "x");
            string html = await PostText(await Get(response.Headers.Location.ToString()), "DdlNode", "2", "btnMove", "x");
            Assert.Contains("alert('批量移动成功!');location.href='ProductManage.aspx?NodeID=1'", html);
            // The two checked rows now sit in node 2, and the unchecked one stays in node 3.
            Assert.Equal("2\n2\n3", await Sql("SELECT NodeID FROM Products WHERE ID = ANY($1) ORDER BY ID", ids));
            await Sql("DELETE FROM Products WHERE ID = ANY($1)", ids);
        }

        [Fact]
        public async Task PageSizeBoxAndPagerPageThroughList()
        {
            // The argument "size" with Egv$size set to 2 runs the box's txtFunc, giving two rows
            // per page.
            string html = await PostText(await Get(), "__EVENTTARGET", "Egv", "__EVENTARGUMENT", "size", "Egv$size", "2");
            Assert.Equal(new[] { 1, 2 }, Listed(html));
            // The quotes in the pager link are HTML-encoded as &#39;.
            Assert.Contains("__doPostBack(&#39;Egv&#39;,&#39;Page$2&#39;)", html);
            html = await PostText(html, "__EVENTTARGET", "Egv", "__EVENTARGUMENT", "Page$2");
            Assert.Equal(new[] { 3, 4 }, Listed(html));
            // Non-numeric text keeps the size at 2, and the list returns to the first page.
            html = await PostText(html, "__EVENTTARGET", "Egv", "__EVENTARGUMENT", "size", "Egv$size", "abc");
            Assert.Equal(new[] { 1, 2 }, Listed(html));
            Assert.Contains("name=\"Egv$size\" value=\"2\"", html);
        }
    }
}
