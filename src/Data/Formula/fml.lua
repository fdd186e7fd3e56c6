-- Formulas the client runs through GFormula.runFormula / runIntFormula.
-- One global function per formula name; arguments come in the order the callers pass them.
-- Rates and factors are in per mille (1000 = 100%) unless a name says otherwise.

local function clamp(v, lo, hi)
	if v < lo then return lo end
	if v > hi then return hi end
	return v
end

local function pos(v)
	return math.max(0, v or 0)
end

-- battle: damage
function attacker_calculated_attack(attack, defence)
	return math.floor(pos(attack))
end

function defender_defence_penetrated(defence, penetrate)
	return math.floor(pos(defence) * (1000 - clamp(penetrate or 0, 0, 1000)) / 1000)
end

function defender_calculated_defence(defence, attack)
	return math.floor(pos(defence))
end

function base_damage(attack, defence)
	return math.max(1, math.floor(attack * attack / (attack + defence + 1)))
end

function skill_damage(crit, skill_damage, crit_damage, base)
	local d = base * skill_damage / 100
	if crit == 1 then
		d = d * (100 + crit_damage) / 100
	end
	return math.max(1, math.floor(d))
end

function hit_chance(accuracy, dodge, skill_accuracy)
	return clamp((skill_accuracy or 950) + (accuracy or 0) - (dodge or 0), 100, 1000)
end

function crit_chance(level)
	return clamp(50 + (level or 0), 0, 1000)
end

function crit_damage(level)
	return 500 + (level or 0)
end

function def_penetration(penetrate, attack, defence)
	return clamp(penetrate or 0, 0, 1000)
end

function res_penetration(penetrate, inte, resistance)
	return clamp(penetrate or 0, 0, 1000)
end

local function boost(b, r)
	return clamp((b or 0) - (r or 0), -1000, 1000)
end
function earth_boost(b, r) return boost(b, r) end
function water_boost(b, r) return boost(b, r) end
function fire_boost(b, r) return boost(b, r) end
function air_boost(b, r) return boost(b, r) end
function light_boost(b, r) return boost(b, r) end
function darkness_boost(b, r) return boost(b, r) end

function s_m_l_range_damage_reduce(reduce)
	return clamp(reduce or 0, 0, 1000)
end

function a_range_damage_reduce(reduce)
	return clamp(reduce or 0, 0, 1000)
end

function skill_healing(factor, intelligence)
	return math.floor(pos(intelligence) * (factor or 100) / 100)
end

function skill_healing_effect(boost_value)
	return 1000 + (boost_value or 0)
end

function healing_effect(boost_value)
	return 1000 + (boost_value or 0)
end

function drain(value)
	return pos(value)
end

function thorns_damage(value)
	return pos(value)
end

function debuff_resistance(value)
	return clamp(value or 0, 0, 1000)
end

function skill_cost_reduce(value)
	return clamp(value or 0, 0, 1000)
end

function start_shield(value)
	return pos(value)
end

function init_start_mana(plus)
	return 20 + 5 * (plus or 0)
end

function mana_rev_on_attack() return 20 end
function mana_rev_on_hit(percent) return math.floor(10 + pos(percent) / 10) end
function mana_rev_on_defeat() return 30 end
function crit_mana_rev() return 10 end

function enemy_skill_level(skill_max, enemy_lv, chara_max_lv)
	if (chara_max_lv or 0) <= 0 then return 1 end
	return clamp(math.floor(skill_max * enemy_lv / chara_max_lv) + 1, 1, math.max(1, skill_max))
end

function fined_pskill_192_trigger_rate(dodge_level, dodge_plus)
	return clamp(100 + pos(dodge_level) + 10 * pos(dodge_plus), 0, 1000)
end

-- battle: AI (per mille thresholds)
function ai_first_aid() return 300 end
function ai_no_heal() return 900 end
function ai_dyingRate_normal() return 200 end
function ai_dyingRate_arena() return 250 end

-- battle: turn limits
function battle_max_turn() return 30 end
function main_task_max_turn() return 30 end
function daily_level_max_turn() return 30 end
function arena_max_turn() return 30 end
function infinity_level_max_turn() return 30 end
function dungeon_max_turn() return 30 end

-- character growth and battle point
function character_attr(base, grow, plus, lv)
	return math.floor(base + grow * ((lv or 1) - 1) + base * (plus or 0) / 10)
end

function character_exp(exp)
	return math.floor(exp / 10)
end

function character_exp_transfer_scale() return 80 end
function equip_exp_transfer_scale() return 80 end
function enchant_hp_factor() return 10 end
function plus_charactor_max_lv_up(plus) return 5 * (plus or 0) end
function plus_card(plus) return 1 end
function plus_awaken_stone(plus) return 1 end
function second_p_skill_unlock_plus_lv() return 2 end
function third_p_skill_unlock_plus_lv() return 4 end
function awakentype_1_plus_money(plus) return 1000 * ((plus or 0) + 1) end
function awakentype_2_plus_money(plus) return 2000 * ((plus or 0) + 1) end
function awakentype_3_plus_money(plus) return 3000 * ((plus or 0) + 1) end
function awakentype_4_plus_money(plus) return 4000 * ((plus or 0) + 1) end
function awakentype_5_plus_money(plus) return 5000 * ((plus or 0) + 1) end

local function stat_point(point, enc, equip_base, equip_second)
	return (point or 0) + (enc or 0) + (equip_base or 0) + (equip_second or 0)
end
function hp_battle_point(p, e, b, s) return stat_point(p, e, b, s) / 10 end
function str_battle_point(p, e, b, s) return stat_point(p, e, b, s) end
function inte_battle_point(p, e, b, s) return stat_point(p, e, b, s) end
function def_battle_point(p, e, b, s) return stat_point(p, e, b, s) end
function res_battle_point(p, e, b, s) return stat_point(p, e, b, s) end

function equip_battle_point_without_mainattr(second, hp, str, inte, def, res, spd)
	return (second or 0) + (hp or 0) / 10 + (str or 0) + (inte or 0) + (def or 0) + (res or 0) + (spd or 0)
end

function battle_point(hp, str, inte, def, res, equip, passive_num, main_attr)
	return math.floor((hp or 0) + (str or 0) + (inte or 0) + (def or 0) + (res or 0) + (equip or 0) + 50 * (passive_num or 0))
end

-- energy and tickets
function energy(player_lv) return 50 + (player_lv or 1) end
function energy_re() return 300 end
function energy_repoint() return 1 end
function max_buy_energy() return 5 end
function price(times) return 10 * (times or 1) end
function friend_gold() return 100 end
function stranger_gold() return 50 end

-- inventory
function hero_base() return 7 end
function hero_add() return 5 end
function hero_max() return 200 end
function hero_price() return 50 end
function item_base() return 100 end
function item_add() return 10 end
function item_max() return 300 end
function item_price() return 50 end

-- gacha
function gacha_g() return 300 end
function gacha_g_10() return 2800 end
function gacha_f() return 200 end
function gacha_f_10() return 2000 end

-- arena
function arena_max_times() return 5 end
function arena_recovery_time() return 3600 end
function arena_cooling() return 600 end
function arena_cooling_boost() return 10 end
function arena_buy_num() return 5 end
function arena_max_buy_times() return 5 end
function arena_buy_price(times) return 50 * (times or 1) end
function arena_list() return 21 end
function arena_refresh() return 10 end
function arena_reward_time() return 75600 end
function arena_market_refresh_time() return 3 end
function arena_market_refresh_price(times) return 20 * (times or 1) end

-- tournament
function tournament_max_times() return 5 end
function tournament_recovery_time() return 3600 end
function tournament_max_buy_times() return 5 end
function tournament_buy_price(times) return 50 * ((times or 0) + 1) end
function tournament_unlock_level() return 2 end

-- challenge
function challenge_chance_per_day() return 3 end
function challenge_chance_refresh_time() return 5 * 3600 end
function challenge_penalty() return 600 end
function challenge_power_barrier() return 100 end
function challenge_refresh_time() return 5 * 3600 end
function challenge_refresh_weekday() return 1 end
function challenge_unlock_level() return 2 end

-- infinity
function infinity_max() return 5 end
function infinity_recovery_time() return 3600 end
function infinity_buy_num() return 5 end
function infinity_max_buy_times() return 5 end
function infinity_buy_price(times) return 50 * ((times or 0) + 1) end
function infinity_diff_decrease(lose_count) return clamp(100 * (lose_count or 0), 0, 500) end
function infinity_diff_lose_count() return 3 end
function infinity_diff_lose_max_count() return 5 end
function infinitylevel_unlock_level() return 2 end

-- dungeon
function dungeon_unlock_level() return 2 end
function dungeon_refresh_time() return 5 end
function dungeon_reset_times() return 1 end
function dungeon_reset_price() return 100 end
function dungeonshop_refresh_time() return 3 end
function dungeonshop_refresh_price(times) return 20 * (times or 1) end
function dungeonshop_refresh_item_num() return 6 end
function reward_dungeonshop_coin(level_type) return 10 * ((level_type or 0) + 1) end
function chest_times() return 3 end
function chest_price(count) return 50 * (count or 1) end
function event_dungeon_energy_reset_price() return 100 end
function event_dungeon_energy_reset_times() return 3 end
function event_dungeon_free_reset_times() return 1 end
function event_dungeon_shop_coin_id() return 3101 end
function event_dungeon_trevi_coin_id() return 3101 end
function event_dungeon_shop_start_time() return 0 end
function event_dungeon_shop_end_time() return 0 end

-- fiend
function fiend_unlock() return 1 end
function fined_challenge_max() return 3 end
function fined_challenge_rev_time() return 3600 end

-- shops, tasks, mail, friends
function item_market_refresh_price(times) return 20 * (times or 1) end
function limit_package_refresh_time() return 0 end
function daily_task_refresh_time() return 5 * 3600 end
function weekly_task_refresh_time() return 5 * 3600 end
function weekly_task_refresh_week() return 1 end
function mails_expire_seconds() return 30 * 24 * 3600 end
function max_friend_num() return 30 end

-- unlocks and tutorial
function forge_unlock_level() return 1 end
function init_character_num() return 4 end
function init_character_id(index) return (index + 1) * 4 end
function tutorial_gacha_chara1() return 3 end
function tutorial_gacha_chara2() return 1 end
function tutorial_gold_default() return 5000 end
