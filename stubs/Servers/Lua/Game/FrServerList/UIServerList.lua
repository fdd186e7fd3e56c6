-- Stand-in for the sign-in SDK's server-list script (Game/FrServerList/UIServerList): one server, the stand-in
-- servers on this machine, chosen at once. ServerListManager calls these; the choice goes back through
-- OnDecideServerRegion.
require "Game/ConstantData"

UIServerList = UIServerList or {}

local manager = nil

function UIServerList.LaunchServerList(version, gameid, uid, deviceId, serverListManager)
	manager = serverListManager
	local http = ConstantData.httpAddress
	manager:OnDecideServerRegion({
		gameAddress = ConstantData.getServerAddress(),
		battleAddress = "http://" .. http .. "/battle",
		assetsAddress = "http://" .. http .. "/assets/",
		announcementAddress = "http://" .. http .. "/announcement",
		iapAddress = http,
		chatAddress = http,
		serverId = 1.0,
	})
end

function UIServerList.DestroyServerList()
	manager = nil
end
