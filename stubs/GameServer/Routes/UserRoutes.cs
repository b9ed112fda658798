// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
namespace GameServer
{
    /// <summary>user/: accounts, one set per server id.</summary>
    public static class UserRoutes
    {
        [Route("user/create")]
        public static object Create(Request request)
        {
            UserObject user = request.BodyAs<UserObject>();
            if (request.Store.Accounts.Exists(a => a.ServerId == user.ServerId && string.Equals(a.User.Username, user.Username, System.StringComparison.OrdinalIgnoreCase)))
            {
                return new UserObject { WsError = true, WsMessage = "User name already in use, choose another" };
            }
            user.Id = request.Store.NewId();
            user.Crystal = request.Catalogue.startCrystal;
            request.Store.Accounts.Add(new Account { User = user, ServerId = user.ServerId });
            return Reply(user);
        }

        [Route("user/login")]
        public static object Login(Request request)
        {
            UserObject user = request.BodyAs<UserObject>();
            Account account = request.Store.Accounts.Find(a => a.ServerId == user.ServerId && string.Equals(a.User.Username, user.Username, System.StringComparison.OrdinalIgnoreCase));
            if (account == null || account.User.Password != user.Password)
            {
                return new UserObject { WsError = true, WsMessage = MessagesUtil.INVALID_LOGIN };
            }
            return Reply(account.User);
        }

        /// <summary>The account as the client may see it: no password.</summary>
        public static UserObject Reply(UserObject user)
        {
            UserObject reply = Store.Copy(user);
            reply.Password = null;
            return reply;
        }
    }
}
