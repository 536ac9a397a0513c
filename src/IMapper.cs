/*
 * Contract with a single parameterless Map method returning nothing.
 */
using UnityEngine;

public interface IMapper {
    void Map();
}
