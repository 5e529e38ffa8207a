/*
 * Facade over AutoMapper's static mapper for single objects and sequences. It works only after
 * MapperConfiguration.Initialize has registered the type pair being mapped; otherwise AutoMapper
 * throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Utilities
{
    public static class Mapper
    {
        public static TDestination Map<TSource, TDestination>(TSource entity)
        {
            return AutoMapper.Mapper.Map<TSource, TDestination>(entity);
        }

        public static IEnumerable<TDestination> Map<TSource, TDestination>(IEnumerable<TSource> entities)
        {
            try
            {
                return AutoMapper.Mapper.Map<IEnumerable<TSource>, IEnumerable<TDestination>>(entities);

            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
