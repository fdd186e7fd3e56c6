-- Stand-in for the sign-in SDK's login script (Game/FrLogin/FrLoginUI): a made-up account on this machine,
-- signed in at once. LoginManager calls these functions; the result goes back through OnLoginSuccessfully.
require "Game/ConstantData"

FrLoginUI = FrLoginUI or {}

local manager = nil

function FrLoginUI.LaunchLoginSystem(loginManager, ignoreIfAccountExist)
	manager = loginManager
	local deviceId = manager:GetDeviceId() or ""
	manager:OnLoginSuccessfully({
		id = ConstantData.accountId,
		name = "local",
		-- No sign-in service signs this local account: no signature or token.
		signature = "",
		token = "",
		otherId = "",
		deviceId = deviceId,
		email = "",
		roleInfo = {},
		serverId = 1.0,
		serversId = {},
		accountJson = "{\"id\":\"" .. ConstantData.accountId .. "\",\"name\":\"local\"}",
	})
end

function FrLoginUI.NotifyOtherPlatformData(resultId, platformName, param)
	-- No other platform (Game Center) sign-in on this machine.
end

function FrLoginUI.DestroyLoginSystem()
	manager = nil
end
