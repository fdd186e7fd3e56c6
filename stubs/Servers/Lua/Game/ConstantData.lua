-- Stand-in for the sign-in SDK's ConstantData module: the addresses of this machine's stand-in servers (filled in
-- when StandInServers installs the scripts) and the account service calls the client makes.
ConstantData = ConstantData or {}

ConstantData.accountId = "@ACCOUNT_ID@"
ConstantData.gameAddress = "@GAME_ADDRESS@"
ConstantData.httpAddress = "@HTTP_ADDRESS@"
ConstantData.roleInfo = ConstantData.roleInfo or {}
ConstantData.password = ConstantData.password or {}

function ConstantData.getServerAddress()
	return ConstantData.gameAddress
end

function ConstantData.uploadRoleInfo(gameid, uid, serverid, content)
	ConstantData.roleInfo[tostring(uid) .. "@" .. tostring(serverid)] = content
end

function ConstantData.initPassword(deviceId, pwd)
	ConstantData.password[deviceId] = pwd
end

function ConstantData.GetInitPasswordUrl(deviceId, pwd)
	ConstantData.password[deviceId] = pwd
	return "http://" .. ConstantData.httpAddress .. "/account/initPassword?deviceId=" .. tostring(deviceId) .. "&pwd=" .. tostring(pwd)
end

return ConstantData
