/*
 * Enumerates the quest kinds as fixed numbered values from 0 to 25, each carrying an Inspector
 * attribute whose Russian text serves as its display label; the Farmer, Seller and Blacksmith
 * quests come as Get and Bring pairs.
 */
using System;
using Managment.Attributes;
using UnityEngine;
using Object = System.Object;

namespace Game.Meta.Quests
{
    public enum QuestType
    {
        /// <summary>
        /// Being zero, None is what any unassigned QuestType field or default(QuestType) holds.
        /// </summary>
        [Inspector("Без типа")] None = 0,
        
        [Inspector("Попросить об услуге")] AskSomething = 1,
        /// <summary>
        /// Every value is set explicitly, so reordering members leaves their numbers unchanged; a
        /// new member needs an unused number, currently 26 or above.
        /// </summary>
        [Inspector("Фермер: Собрать яблоки")] Farmer_GetApple = 2,
        [Inspector("Фермер: Доставить яблоки")] Farmer_BringApple = 3,
        [Inspector("Фермер: Собрать виноград")] Farmer_GetGrape = 4,
        [Inspector("Фермер: Доставить виноград")] Farmer_BringGrape = 5,
        [Inspector("Фермер: Собрать ягоды")] Farmer_GetBerries = 6,
        [Inspector("Фермер: Доставить ягоды")] Farmer_BringBerries = 7,
        [Inspector("Портной: Собрать штаны")] Seller_GetPants = 8,
        [Inspector("Портной: Доставить штаны")] Seller_BringPants = 9,
        [Inspector("Портной: Собрать пальто")] Seller_GetCoat = 10,
        [Inspector("Портной: Доставить пальто")] Seller_BringCoat = 11,
        [Inspector("Портной: Собрать дорогие вещи")] Seller_GetExpensiveClothes = 12,
        [Inspector("Портной: Доставить дорогие вещи")] Seller_BringExpensiveClothes = 13,
        [Inspector("Кузнец: Собрать золото")] Blacksmith_GetGold = 14,
        [Inspector("Кузнец: Собрать изумруды")] Blacksmith_GetEmerald = 15,
        [Inspector("Кузнец: Убить медведя")] Blacksmith_GetBear = 16,
        [Inspector("Кузнец: Доставить шкуру медведя")] Blacksmith_BringBear = 17,
        [Inspector("Кузнец: Доставить изумруды")] Blacksmith_BringEmerald = 18,
        /// <summary>
        /// A Bring value is not always its Get value plus one: Blacksmith_GetGold is 14 but
        /// Blackmith_BringGold is 19.
        /// </summary>
        [Inspector("Кузнец: Доставить золото")] Blackmith_BringGold = 19,
        [Inspector("Подготовка к пушки")] PrepareToFire = 20,
        [Inspector("Убежать за пределы")] RunBehindOut = 21,
        
        [Inspector("Попросить о помощи")] StillAskSomething = 22,
        [Inspector("Изучить внешнее место")] ExploreExternalPlace = 23,


        [Inspector("Стать продавцом")] TalkToWizard = 24,


        [Inspector("Огонь колдуна")] CannonFire = 25,
    }
}
