// Stand-in for the QuaviNex sign-in and billing SDK (static class QuaviNex.Payment and the data
// objects it hands back that 001_QuaviNex does not declare: ProductList, AgeVerification), written
// from the calls of 002's Platform_JP and the JP migration frames. It hands back 001's own classes
// (Xuid, Order, Product, TransactionHistory, MigrationCodeVerifyResult), so it is compiled into
// Welvavex.csproj, not Stubs.csproj.
//
// Plain: besides a registered birthday's age group it decides nothing the real service would
// decide. Callbacks run at once, on the caller's thread. Failures answer code -1 (a code the game
// handles as a plain failure) with a message.
//  - Sign-in: authorize signs in the user id named by the environment variable QUAVINEX_USER_ID
//    (refused when it is unset or empty), or the transferred account after a data migration;
//    queryXUserIdWithRetry hands back that id with the app id given to initialize; sign gives an
//    empty signature (no signing key here).
//  - Billing answers unpaid: no products, a zero balance, an empty history, no unfinished order;
//    queryOrder and submit are refused. Only a test's own call to SetBillingForTest changes that.
//  - Age: registerAge keeps what was registered; verifyAge hands back the birthday with its age
//    group: 0 while nothing is registered, 3 for an adult (registered as no minor, or a birthday
//    ADULT_AGE or more years ago), 1 for the birthday of a minor. The limit is 0: a minor may buy
//    nothing here, so queryOrder refuses a minor with MINOR_LIMIT_CODE (the minor's limit).
//  - Data migration: verifyMigrationCode accepts only the code and password that the settings
//    QUAVINEX_MIGRATION_CODE and QUAVINEX_MIGRATION_PASSWORD name and answers the source account
//    that QUAVINEX_MIGRATION_USER_ID names; requestMigration with that answer signs that account
//    in from then on. Any other code, and issuing codes or passwords, is refused.
//  - What was registered or transferred lasts until the next initialize (the next start).
using System;
using System.Collections;
using System.Collections.Generic;
using GGLVendor;

namespace QuaviNex
{
    public static class Payment
    {
        /// <summary>The setting that names the signed-in user id.</summary>
        public const string USER_ID_SETTING = "QUAVINEX_USER_ID";

        /// <summary>The settings that name the one transfer code, its password and its account.</summary>
        public const string MIGRATION_CODE_SETTING = "QUAVINEX_MIGRATION_CODE";
        public const string MIGRATION_PASSWORD_SETTING = "QUAVINEX_MIGRATION_PASSWORD";
        public const string MIGRATION_USER_ID_SETTING = "QUAVINEX_MIGRATION_USER_ID";

        private const int ERROR_CODE = -1;
        /// <summary>queryOrder's refusal of a purchase over a minor's limit.</summary>
        private const int MINOR_LIMIT_CODE = 16002;
        private const int ADULT_AGE = 20;
        private const int GROUP_UNKNOWN = 0;
        private const int GROUP_MINOR = 1;
        private const int GROUP_ADULT = 3;
        private const string MIGRATION_TOKEN = "stand-in-migration";

        private static string appId = string.Empty;
        private static bool authorized;
        private static string birthday = string.Empty;
        private static int ageGroup = GROUP_UNKNOWN;
        private static string migratedUserId;

        private static bool paid;
        private static ProductList products = new ProductList();
        private static Balance balance = new Balance();

        /// <summary>
        /// For tests only: what billing answers from now on. paid lets queryOrder give an order for
        /// the product asked and submit succeed; null products or balance mean none / zero.
        /// </summary>
        public static void SetBillingForTest(bool isPaid, ProductList productList, Balance gemBalance)
        {
            paid = isPaid;
            products = productList ?? new ProductList();
            balance = gemBalance ?? new Balance();
        }

        public static void initialize(string applicationId, string securityCode, Dictionary<string, string> parameters)
        {
            appId = applicationId ?? string.Empty;
            // a start: what the last run registered or transferred is gone
            birthday = string.Empty;
            ageGroup = GROUP_UNKNOWN;
            migratedUserId = null;
        }

        public static void authorize(string option, Action success, Action<int, string> fail)
        {
            if (string.IsNullOrEmpty(UserId()))
            {
                authorized = false;
                fail(ERROR_CODE, USER_ID_SETTING + " is not set");
                return;
            }
            authorized = true;
            success();
        }

        public static bool isAuthorized()
        {
            return authorized;
        }

        public static void resetAuthorization()
        {
            authorized = false;
        }

        public static void queryXUserIdWithRetry(Action<Xuid> success, Action<int, string> fail, int retryCount)
        {
            if (!authorized)
            {
                fail(ERROR_CODE, "not authorized");
                return;
            }
            success(new Xuid(UserId(), appId));
        }

        public static string sign(string userId)
        {
            return string.Empty;
        }

        public static void queryProductList(Action<ProductList> success, Action<int, string> fail)
        {
            success(products);
        }

        /// <param name="minor">called instead of success when the service asks a minor to confirm; never here</param>
        public static void queryOrder(string productId, Action<Order> success, Action<int, string> fail, Action<Order> minor)
        {
            if (ageGroup == GROUP_MINOR)
            {
                fail(MINOR_LIMIT_CODE, "billing stand-in: over the minor's limit");
                return;
            }
            if (!paid)
            {
                fail(ERROR_CODE, "billing stand-in: not paid");
                return;
            }
            Hashtable order = new Hashtable();
            order["purchase_id"] = "test-" + productId;
            order["product_id"] = productId;
            order["need_caution"] = false;
            success(new Order(MiniJSON.JsonEncode(order)));
        }

        public static void submit(Order order, Action success, Action<int, string> fail)
        {
            if (!paid || order == null)
            {
                fail(ERROR_CODE, "billing stand-in: not paid");
                return;
            }
            success();
        }

        public static void queryBalance(Action<Balance> success, Action<int, string> fail, int days)
        {
            success(balance);
        }

        public static void queryTransactionHistory(Action<TransactionHistory> success, Action<int, string> fail, int offset, int limit)
        {
            Hashtable page = new Hashtable();
            page["offset"] = offset.ToString();
            page["limit"] = limit.ToString();
            page["has_next"] = false;
            page["transactions"] = new ArrayList();
            success(new TransactionHistory(MiniJSON.JsonEncode(page)));
        }

        public static void confirmPurchaseTransaction(Action<bool> success, Action<int, string> fail)
        {
            success(false);
        }

        public static void restoreOrder(Action success, Action<int, string> fail)
        {
            success();
        }

        public static void registerAge(bool isMinor, string birthdayText, Action success, Action<int, string> fail)
        {
            birthday = birthdayText ?? string.Empty;
            DateTime born;
            if (!isMinor)
                ageGroup = GROUP_ADULT;
            else if (!DateTime.TryParseExact(birthday, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out born))
                ageGroup = GROUP_UNKNOWN;
            else
                ageGroup = born.AddYears(ADULT_AGE) <= DateTime.Today ? GROUP_ADULT : GROUP_MINOR;
            success();
        }

        public static void verifyAge(Action<AgeVerification> success, Action<int, string> fail)
        {
            Hashtable age = new Hashtable();
            age["group"] = ageGroup;
            age["birthday"] = birthday;
            age["limit"] = 0;
            success(new AgeVerification(MiniJSON.JsonEncode(age)));
        }

        public static void requestMigrationCode(int type, Action<string> success, Action<int, string> fail)
        {
            fail(ERROR_CODE, "migration is not available in the stand-in");
        }

        public static void registerMigrationPassword(string password, Action success, Action<int, string> fail)
        {
            fail(ERROR_CODE, "migration is not available in the stand-in");
        }

        public static void verifyMigrationCode(string migrationCode, string password, Action<MigrationCodeVerifyResult> success, Action<int, string> fail)
        {
            string code = Environment.GetEnvironmentVariable(MIGRATION_CODE_SETTING);
            if (string.IsNullOrEmpty(code) || migrationCode != code
                || password != Environment.GetEnvironmentVariable(MIGRATION_PASSWORD_SETTING))
            {
                fail(ERROR_CODE, "wrong migration code or password");
                return;
            }
            Hashtable verified = new Hashtable();
            verified["migration_token"] = MIGRATION_TOKEN;
            verified["src_uuid"] = string.Empty;
            verified["src_x_uid"] = Environment.GetEnvironmentVariable(MIGRATION_USER_ID_SETTING) ?? string.Empty;
            success(new MigrationCodeVerifyResult(MiniJSON.JsonEncode(verified)));
        }

        public static void requestMigration(MigrationVerifyResult result, Action success, Action<int, string> fail)
        {
            if (result == null || result.migrationToken != MIGRATION_TOKEN)
            {
                fail(ERROR_CODE, "no verified migration");
                return;
            }
            migratedUserId = result.sourceXUID;
            success();
        }

        private static string UserId()
        {
            return migratedUserId ?? Environment.GetEnvironmentVariable(USER_ID_SETTING);
        }
    }

    /// <summary>The product catalogue: {"products":[{product object}, ...]}.</summary>
    public class ProductList : PluginObjectBase
    {
        private readonly List<Product> mProducts = new List<Product>();

        public ProductList()
        {
        }

        public ProductList(string json) : base(json)
        {
            ArrayList list = mJsonData != null ? mJsonData["products"] as ArrayList : null;
            if (list == null) return;
            foreach (object item in list) mProducts.Add(new Product(MiniJSON.JsonEncode(item)));
        }

        public int getProductCount()
        {
            return mProducts.Count;
        }

        public Product getProduct(int index)
        {
            return mProducts[index];
        }
    }

    /// <summary>The registered age: {"group":n,"birthday":"yyyy-mm-dd","limit":x}.</summary>
    public class AgeVerification : PluginObjectBase
    {
        public AgeVerification(string json) : base(json)
        {
        }

        public int getGroup()
        {
            return readAsInt("group");
        }

        public string getBirthday()
        {
            return optString("birthday", string.Empty);
        }

        public double getLimit()
        {
            return readAsDouble("limit");
        }
    }
}
