/*
 * Reads Windows power plans from the WMI root\CIMV2\Power namespace and returns each plan with the
 * current values of its settings. GetPowerValues gathers value definitions, GetPowerSettings
 * attaches them to each power setting, and GetPowerSettingDataIndices pairs current setting data
 * indices with those settings. GetPowerPlans then groups the indices under their plans and
 * converts each one through GetPowerSettingData. The helpers only compose async sequences from
 * WmiSearcherHelper queries and association classes, and the chain is materialized by the final
 * ToListAsync in GetPowerPlans.
 */
using UC.Common.Logging;
using UC.InfoCollection.Models;

namespace UC.InfoCollection.InfoCollectionTools;

/// <summary>
/// 电源计划帮助类。
/// </summary>
internal static class PowerPlanHelper
{
    /// <summary>
    /// 获取电源计划列表。
    /// </summary>
    /// <param name="cancelToken">
    /// 取消操作的通知。
    /// </param>
    /// <returns>
    /// 电源计划列表；若获取失败，则为 <see langword="null"/>。
    /// </returns>
    public static async Task<IReadOnlyList<PowerPlan>?> GetPowerPlans(CancellationToken cancelToken = default)
    {
        // Any exception raised while the chain is enumerated makes the whole call return null,
        // discarding plans already read. That includes the InvalidOperationException from
        // GetPowerSettingData.
        try
        {
            // The values feed the settings, and the settings feed the data indices, so each stage
            // here is an input to the next.
            var powerSettings = GetPowerSettings(GetPowerValues(cancelToken), cancelToken);
            var settingDataIndices = GetPowerSettingDataIndices(powerSettings, cancelToken);
            // Win32_PowerSettingDataIndexInPlan is an association class: PartComponent references
            // a setting data index and GroupComponent references the plan that owns it.
            var settingDataIndicesInPlan = WmiSearcherHelper
                .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingDataIndexInPlan", cancelToken)
                .Select(x => new
                {
                    SettingDataIndexId = x["PartComponent"].GetReferenceId(),
                    PlanId = x["GroupComponent"].GetReferenceId()
                });

            // GroupJoinAwait keeps every plan even when nothing matches, so a plan with no joined
            // indices still appears, with an empty SettingData list. The key selectors wrap plain
            // strings in ValueTask because this async variant expects awaitable keys.
            var powerPlans = await WmiSearcherHelper
                .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerPlan", cancelToken)
                .Select(x => new
                {
                    InstanceId = x["InstanceID"].GetString(),
                    ElementName = x["ElementName"].GetString(),
                    Description = x["Description"].GetString(),
                    IsActive = x["IsActive"].GetBoolean()
                })
                .GroupJoinAwait(
                    settingDataIndicesInPlan
                    .Join(
                        settingDataIndices,
                        x => x.SettingDataIndexId,
                        x => x.InstanceId,
                        (settingDataIndexInPlan, settingDataIndex) =>
                            new
                            {
                                settingDataIndexInPlan.PlanId,
                                SettingDataIndex = settingDataIndex
                            }
                    ),
                    plan => ValueTask.FromResult(plan.InstanceId),
                    settingDataIndexInPlan => ValueTask.FromResult(settingDataIndexInPlan.PlanId),
                    async (plan, settingDataGroup) =>
                        {
                            // The plan's InstanceId is used only for matching and is not carried
                            // into the result.
                            var resultPlan = new PowerPlan
                            {
                                ElementName = plan.ElementName,
                                Description = plan.Description,
                                IsActive = plan.IsActive,
                                SettingData = await settingDataGroup
                                    .Select(x => GetPowerSettingData(x.SettingDataIndex))
                                    .ToListAsync(cancelToken)
                            };

                            return resultPlan;
                        }
                )
                .ToListAsync(cancelToken);

            return powerPlans;
        }
        catch (Exception ex)
        {
            // The full exception text, including the stack trace, is appended to the warning.
            Logger.Warn("Failed to get power plans." + ex?.ToString());
            return null;
        }
    }

    /// <summary>
    /// Merges the two kinds of value definition into one sequence of the shared base type. Possible
    /// values carry a SettingIndex used for enum lookup, while range data carries only descriptive
    /// text.
    /// </summary>
    private static IAsyncEnumerable<PowerSettingDefinitionValueBase> GetPowerValues(CancellationToken cancelToken)
    {
        var possibleValues = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingDefinitionPossibleValue", cancelToken)
            .Select(
                (item) =>
                    new PowerSettingDefinitionPossibleValue
                    {
                        InstanceId = item["InstanceID"].GetString(),
                        ElementName = item["ElementName"].GetString(),
                        Description = item["Description"].TryGetString(),
                        SettingIndex = item["SettingIndex"].GetUInt32()
                    }
            );

        var rangeData = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingDefinitionRangeData", cancelToken)
            .Select(
                (item) =>
                    new PowerSettingDefinitionRangeData
                    {
                        InstanceId = item["InstanceID"].GetString(),
                        ElementName = item["ElementName"].GetString(),
                        Description = item["Description"].TryGetString()
                    }
            );

        // The explicit type argument upcasts both sequences so they can be concatenated, and
        // possible values come before range data.
        return possibleValues.Concat<PowerSettingDefinitionValueBase>(rangeData);
    }

    /// <summary>
    /// Links each Win32_PowerSetting to its value definitions through two association classes:
    /// setting to definition, then definition to value.
    /// </summary>
    private static IAsyncEnumerable<PowerSetting> GetPowerSettings(
        IAsyncEnumerable<PowerSettingDefinitionValueBase> values,
        CancellationToken cancelToken)
    {
        // Capabilities references the setting and ManagedElement references its setting
        // definition.
        var settingCapabilities = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingCapabilities", cancelToken)
            .Select(x => new
            {
                SettingId = x["Capabilities"].GetReferenceId(),
                SettingDefinitionId = x["ManagedElement"].GetReferenceId()
            });

        var settingDefineCapabilities = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingDefineCapabilities", cancelToken)
            .Select(x => new
            {
                SettingDefinitionId = x["GroupComponent"].GetReferenceId(),
                SettingValueId = x["PartComponent"].GetReferenceId()
            });
        // These are inner joins, so values without a matching definition are dropped. For example,
        // if setting S has definition D and D defines values V1 and V2, this yields two rows: (S,
        // V1) and (S, V2).
        var settingCapabilityGroup = settingCapabilities
            .Join(
                settingDefineCapabilities,
                (settingCapability) => settingCapability.SettingDefinitionId,
                (settingDefineCapability) => settingDefineCapability.SettingDefinitionId,
                (settingCapability, settingDefineCapability) =>
                    new
                    {
                        settingCapability.SettingId,
                        settingDefineCapability.SettingValueId
                    }
            )
            .Join(
                values,
                x => x.SettingValueId,
                value => value.InstanceId,
                (x, value) =>
                    new
                    {
                        x.SettingId,
                        Value = value
                    }
            );

        // The group join collects each setting's rows into its Value list. A setting with no rows
        // still appears, with an empty list.
        var powerSettings = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSetting", cancelToken)
            .Select(x => new
            {
                InstanceId = x["InstanceID"].GetString(),
                ElementName = x["ElementName"].GetString(),
                Caption = x["Caption"].TryGetString(),
                Description = x["Description"].TryGetString()
            })
            .GroupJoinAwait(
                settingCapabilityGroup,
                setting => ValueTask.FromResult(setting.InstanceId),
                settingCapability => ValueTask.FromResult(settingCapability.SettingId),
                async (setting, settingCapabilityGroup) =>
                    {
                        var resultSetting = new PowerSetting
                        {
                            InstanceId = setting.InstanceId,
                            ElementName = setting.ElementName,
                            Value = await settingCapabilityGroup
                                .Select(x => x.Value)
                                .ToListAsync(cancelToken)
                        };

                        return resultSetting;
                    }
            );

        return powerSettings;
    }

    /// <summary>
    /// Resolves each setting data index that is current to its raw value and its PowerSetting.
    /// </summary>
    private static IAsyncEnumerable<PowerSettingDataIndex> GetPowerSettingDataIndices(
        IAsyncEnumerable<PowerSetting> powerSettings,
        CancellationToken cancelToken)
    {
        // Only rows whose IsCurrent reads as 1 are kept. Any other result drops the row.
        var ElementSettingDataIndices = WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingElementSettingDataIndex", cancelToken)
            .Where(
                (x) =>
                    x["IsCurrent"].TryGetUInt16() == 1
            )
            .Select(x =>
                {
                    var settingId = x["ManagedElement"].GetReferenceId();
                    var settingDataIndexId = x["SettingData"].GetReferenceId();
                    // A result of 1 maps to true, 2 maps to false, and anything else maps to null.
                    bool? isAcSetting = x["IsACSetting"].TryGetUInt16() switch
                    {
                        1 => true,
                        2 => false,
                        _ => null
                    };
                    return new
                    {
                        SettingId = settingId,
                        SettingDataIndexId = settingDataIndexId,
                        IsAcSetting = isAcSetting
                    };
                }
            );

        // Both joins are inner joins, so an index without a current link, or whose setting is not
        // found, is left out. An index that matches several links appears once per link.
        return WmiSearcherHelper
            .GetClassInstancesAsync(@"root\CIMV2\Power", "Win32_PowerSettingDataIndex", cancelToken)
            .Select((x) =>
                new
                {
                    InstanceId = x["InstanceID"].GetString(),
                    SettingIndexValue = x["SettingIndexValue"].GetUInt32()
                }
            )
            .Join(
                ElementSettingDataIndices,
                (x) => x.InstanceId,
                x => x.SettingDataIndexId,
                (settingDataIndex, settingElementSettingDataIndex) =>
                    new
                    {
                        settingDataIndex.InstanceId,
                        settingDataIndex.SettingIndexValue,
                        settingElementSettingDataIndex.SettingId,
                        settingElementSettingDataIndex.IsAcSetting
                    }
            )
            .Join(
                powerSettings,
                (x) => x.SettingId,
                (y) => y.InstanceId,
                (x, y) =>
                    new PowerSettingDataIndex
                    {
                        InstanceId = x.InstanceId,
                        SettingIndexValue = x.SettingIndexValue,
                        Setting = y
                    }
            );
    }

    /// <summary>
    /// Chooses how to describe a value from the kinds of definitions attached to the setting. For
    /// example, if the possible values have SettingIndex 0 named "A" and 1 named "B", a
    /// SettingIndexValue of 1 gives EnumValue "B".
    /// </summary>
    private static PowerSettingData GetPowerSettingData(
        PowerSettingDataIndex powerSettingDataIndex)
    {
        // All returns true on an empty list, so a setting with no value definitions takes this
        // branch and gets a null EnumValue.
        if (powerSettingDataIndex.Setting.Value.All(x => x is PowerSettingDefinitionPossibleValue))
        {
            // If no possible value has a matching index, FirstOrDefault yields null and EnumValue
            // stays null while the raw Value is kept.
            var possibleValue = powerSettingDataIndex.Setting.Value
                .OfType<PowerSettingDefinitionPossibleValue>()
                .FirstOrDefault(x => x.SettingIndex == powerSettingDataIndex.SettingIndexValue);
            var result = new PowerSettingData
            {
                Name = powerSettingDataIndex.Setting.ElementName,
                Value = powerSettingDataIndex.SettingIndexValue,
                EnumValue = possibleValue?.ElementName
            };
            return result;
        }

        // For a range setting, the raw number is kept as is, and only the first range entry's
        // description is reported.
        if (powerSettingDataIndex.Setting.Value.All(x => x is PowerSettingDefinitionRangeData))
        {
            var rangeData = powerSettingDataIndex.Setting.Value
                .OfType<PowerSettingDefinitionRangeData>()
                .FirstOrDefault();
            var result = new PowerSettingData
            {
                Name = powerSettingDataIndex.Setting.ElementName,
                Value = powerSettingDataIndex.SettingIndexValue,
                Description = rangeData?.Description
            };
            return result;
        }

        // Reached only when a setting mixes possible values and range data. The exception ends the
        // enumeration, and GetPowerPlans then returns null.
        throw new InvalidOperationException("电源设置值类型不匹配。");
    }

    /// <summary>
    /// Pairs one data index's raw value with the setting it belongs to.
    /// </summary>
    private record PowerSettingDataIndex
    {
        public required string InstanceId { get; init; }
        /// <summary>
        /// Interpreted as an enum index or a plain number, depending on the setting's value kinds.
        /// </summary>
        public required uint SettingIndexValue { get; init; }
        public required PowerSetting Setting { get; init; }
    }

    private record PowerSetting
    {
        public required string InstanceId { get; init; }
        public required string ElementName { get; init; }
        /// <summary>
        /// Holds every value definition attached to the setting. It may be empty.
        /// </summary>
        public required IReadOnlyList<PowerSettingDefinitionValueBase> Value { get; init; }
    }

    /// <summary>
    /// Common shape for both value kinds, so they can share one sequence and one join key,
    /// InstanceId.
    /// </summary>
    private abstract record PowerSettingDefinitionValueBase
    {
        public required string InstanceId { get; init; }
        public required string ElementName { get; init; }
        public required string Description { get; init; }
    }

    private record PowerSettingDefinitionPossibleValue : PowerPlanHelper.PowerSettingDefinitionValueBase
    {
        /// <summary>
        /// Compared with PowerSettingDataIndex.SettingIndexValue to find the matching enum name.
        /// </summary>
        public required uint SettingIndex { get; init; }
    }

    /// <summary>
    /// Adds no members. Its type alone marks a setting as range-valued for the type checks in
    /// GetPowerSettingData.
    /// </summary>
    private record PowerSettingDefinitionRangeData : PowerPlanHelper.PowerSettingDefinitionValueBase
    {
    }
}
